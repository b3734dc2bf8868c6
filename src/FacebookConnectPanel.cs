using UnityEngine;

public class FacebookConnectPanel : MonoBehaviour
{
	public string Message;
}// class FacebookConnectPanel
