using UnityEngine;

public class NewBonusCardPanel : MonoBehaviour
{
	public CardData Data;
	
	public void SetData(CardData card)
	{
		Data = card;
	}// SetData
}// class NewBonusCardPanel
