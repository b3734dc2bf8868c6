using UnityEngine;

public class LowBalanceAlertPanel : MonoBehaviour
{
	public delegate void OnShowBuyChipsPanelDelegate();
	public event OnShowBuyChipsPanelDelegate onShowBuyChipsPanel;
	
	void OnClickBuyChips()
	{
		if (onShowBuyChipsPanel != null)
		{
			onShowBuyChipsPanel();
		}// if
	}// OnClickBuyChips
}// class LowBalanceAlertPanel
