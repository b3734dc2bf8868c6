using UnityEngine;

public class JackpotPanel : MonoBehaviour
{
	public JackpotWinnerData Data;
}// class JackpotPanel
