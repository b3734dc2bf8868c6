using UnityEngine;

public class LotteryPanel : MonoBehaviour
{
	public LotteryData Data;
}// class LotteryPanel
