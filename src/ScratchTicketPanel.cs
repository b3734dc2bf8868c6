using UnityEngine;

public class ScratchTicketPanel : MonoBehaviour
{
	public double Prize;
}// class ScratchTicketPanel
