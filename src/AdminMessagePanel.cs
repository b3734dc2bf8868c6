using UnityEngine;

public class AdminMessagePanel : MonoBehaviour
{
	public string Message;
	public bool IsConnectionLost;
}// class AdminMessagePanel
