using UnityEngine;

public class BasicScene : MonoBehaviour
{
	public FadePanel fadePanel;
	public JackpotPanel jackpotPanel;
	public LotteryPanel lotteryPanel;
	public ScratchTicketPanel ticketPanel;
	public AdminMessagePanel adminMsgPanel;
	public NewBonusCardPanel newBonusCardPanel;
	public BuyChipsPanel buyChipsPanel;
	public BonusCardPanel bonusCardsPanel;
	public FacebookConnectPanel facebookConnectPanel;
	public LowBalanceAlertPanel lowBalancePanel;
	public PromotionPanel promotionPanel;
	
	protected GameObject _parent;
	protected string _prevSceneName;
	
	
	protected virtual void Awake()
	{
		_parent = gameObject.transform.parent.gameObject;
		
		if (_parent != null && fadePanel != null)
		{
			GameObject fadeGo = NGUITools.AddChild(_parent, fadePanel.gameObject);
			if (fadeGo != null)
			{
				Vector3 pos = fadeGo.transform.localPosition;
				pos.z = -390f;
				fadeGo.transform.localPosition = pos;
				
				FadePanel fadePan = fadeGo.GetComponent<FadePanel>();
				if (fadePan != null)
				{
					fadePan.FadeIn();
				}
			}
		}
	}
	
	protected virtual void Start()
	{
		_prevSceneName = GameParams.Instance.CurrentSceneName;
		
		SFSController.Instance.onJackpotWon += OnJackpotWon;
		SFSController.Instance.onLottery += OnLottery;
		SFSController.Instance.onNewBonusCard += OnNewBonusCard;
		SFSController.Instance.onCashOut += OnCashOut;
		
		SFSEvent.onAdminMessage += OnAdminMessage;
		SFSEvent.onConnectionLost += OnConnectionLost;
		
		PromotionController.Instance.onShowGamesList += OnShowPromotionPanel;
		
#if UNITY_ANDROID
		EtceteraAndroid.hideProgressDialog();
#endif
	}
	
	
	
	protected virtual void Update()
	{
#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClickBack();
                return;
            }
        }
#endif
	}
	
	protected virtual void OnDestroy()
	{
		SFSController.Instance.onJackpotWon -= OnJackpotWon;
		SFSController.Instance.onLottery -= OnLottery;
		SFSController.Instance.onNewBonusCard -= OnNewBonusCard;
		SFSController.Instance.onCashOut -= OnCashOut;
		
		SFSEvent.onAdminMessage -= OnAdminMessage;
		SFSEvent.onConnectionLost -= OnConnectionLost;
		
		PromotionController.Instance.onShowGamesList -= OnShowPromotionPanel;
		
		_parent = null;
	}
	
	protected void OnShowPromotionPanel()
	{
		if (promotionPanel != null && _parent != null)
		{
			GameObject go = NGUITools.AddChild(_parent, promotionPanel.gameObject);
			if (go != null)
			{
				Vector3 pos = go.transform.localPosition;
				pos.z = -290f;
				go.transform.localPosition = pos;
			}
		}
	}
	
	protected void OnLottery(LotteryData data)
	{
		if(data == null)
			return;
		
		if (lotteryPanel != null && _parent != null)
		{
			GameObject go = NGUITools.AddChild(_parent, lotteryPanel.gameObject);
			if (go != null)
			{
				LotteryPanel pan = go.GetComponent<LotteryPanel>();
				if (pan != null)
				{
					pan.Data = data;
				}
				Vector3 pos = go.transform.localPosition;
				pos.z = -330f;
				go.transform.localPosition = pos;
			}
		}
	}
	
	protected void OnJackpotWon(JackpotWinnerData data)
	{
		if (data == null)
			return;
		
		CancelInvoke("ShowJackpotWinner");
		Invoke("ShowJackpotWinner", 10f);
		GameParams.Instance.LastJackpot = data;
	}
	
	protected void ShowJackpotWinner()
	{
		JackpotWinnerData data = GameParams.Instance.LastJackpot;
		GameParams.Instance.LastJackpot = null;
		
		if(data == null)
			return;
		
		if (jackpotPanel != null && _parent != null)
		{
			GameObject go = NGUITools.AddChild(_parent, jackpotPanel.gameObject);
			if (go != null)
			{
				JackpotPanel pan = go.GetComponent<JackpotPanel>();
				if(pan != null)
				{
					pan.Data = data;
				}
				
				Vector3 pos = go.transform.localPosition;
				pos.z = -340f;
				go.transform.localPosition = pos;
			}
		}
	}
	
	protected void OnScratchTicket(double prize)
	{
		if (ticketPanel!= null && _parent != null)
		{
			GameObject go = NGUITools.AddChild(_parent, ticketPanel.gameObject);
			if (go != null)
			{
				ScratchTicketPanel pan = go.GetComponent<ScratchTicketPanel>();
				if (pan != null)
				{
					pan.Prize = prize;
				}
				
				Vector3 pos = go.transform.localPosition;
				pos.z = -350f;
				go.transform.localPosition = pos;
			}
		}
	}

	protected void OnBonusCards()
	{
		if (bonusCardsPanel != null && _parent != null)
		{
			GameObject go = NGUITools.AddChild(_parent, bonusCardsPanel.gameObject);
			if (go != null)
			{
				Vector3 pos = go.transform.localPosition;
				pos.z = -360f;
				go.transform.localPosition = pos;
			}
		}
	}
	
	private void OnNewBonusCard(CardData card, bool awarded)
	{
		if(awarded && card != null)
		{
			if (newBonusCardPanel != null && _parent != null)
			{
				GameObject go = NGUITools.AddChild(_parent, newBonusCardPanel.gameObject);
				NewBonusCardPanel pan = go.GetComponent<NewBonusCardPanel>();
				if(pan != null)
				{
					pan.SetData(card);
				}
				if (go != null)
				{
					Vector3 pos = go.transform.localPosition;
					pos.z = -360f;
					go.transform.localPosition = pos;
				}
			}
		}
		else
		{
			OnBonusCards();
		}
	}
	
	private void OnCashOut(double reward)
	{
		OnAdminMessage("Your reward is $" + Utility.NumberFormat(reward) + " for bonus cards hand!");
	}
	
	protected void OnShowBuyChips()
	{
		bool canMakePayment = StoreController.Instance.CanMakePayments();
		if(canMakePayment)
		{
			if (buyChipsPanel != null && _parent != null)
			{
				GameObject go = NGUITools.AddChild(_parent, buyChipsPanel.gameObject);
				if (go != null)
				{
					Vector3 pos = go.transform.localPosition;
					pos.z = -370f;
					go.transform.localPosition = pos;
				}
			}
		}
		else
		{
			OnAdminMessage("You cannot make payments! Please check your account settings and parental control...");
		}
	}
	
	protected void ShowLowBalancePanel()
	{
		if(lowBalancePanel != null && _parent != null)
		{
			GameObject go = NGUITools.AddChild(_parent, lowBalancePanel.gameObject);
			if(go != null)
			{
				LowBalanceAlertPanel pan = go.GetComponent<LowBalanceAlertPanel>();
				if(pan != null)
				{					
					pan.onShowBuyChipsPanel += OnShowBuyChips;
				}
				
				Vector3 pos = go.transform.localPosition;
				pos.z = -329f;
				go.transform.localPosition = pos;
			}
		}
	}
	
	protected void ShowFBConnectPanel(string message)
	{
		if(facebookConnectPanel != null && _parent != null)
		{
			GameObject go = NGUITools.AddChild(_parent, facebookConnectPanel.gameObject);
			if(go != null)
			{
				FacebookConnectPanel pan = go.GetComponent<FacebookConnectPanel>();
				if(pan != null)
				{
					pan.Message = message;
				}
				Vector3 pos = go.transform.localPosition;
				pos.z = -375f;
				go.transform.localPosition = pos;
			}
		}
	}
	
	protected void OnAdminMessage(string message)
	{
		string[] cmdName = message.Split(new char[] {' '});
		if(cmdName[0] == "Restarting...")
		{
			SmartFox.Connection.Disconnect();
		}
		else if(adminMsgPanel != null && _parent != null)
		{
			GameObject go = NGUITools.AddChild(_parent, adminMsgPanel.gameObject);
			if(go != null)
			{
				AdminMessagePanel ms = go.GetComponent<AdminMessagePanel>();
				if(ms != null)
				{
					ms.Message = message;
				}
				Vector3 pos = go.transform.localPosition;
				pos.z = -380f;
				go.transform.localPosition = pos;
			}
		}
		
	}
	
	private void OnConnectionLost()
	{
		if(adminMsgPanel != null && _parent != null)
		{
			GameObject go = NGUITools.AddChild(_parent, adminMsgPanel.gameObject);
			if(go != null)
			{
				AdminMessagePanel ms = go.GetComponent<AdminMessagePanel>();
				if(ms != null)
				{
					ms.IsConnectionLost = true;
				}
				Vector3 pos = go.transform.localPosition;
				pos.z = -385f;
				go.transform.localPosition = pos;
			}
		}
	}
		
	protected virtual void OnClickBack()
	{
		int curCount = GameParams.Instance.NavigationPath.Count;
		if (curCount > 0)
		{
			string clickedSceneName = GameParams.Instance.NavigationPath[curCount - 1];
			GameParams.Instance.NavigationPath.RemoveAt(curCount - 1);
			if (!string.IsNullOrEmpty(clickedSceneName))
				Application.LoadLevel(clickedSceneName);
		}
	}
	
	private void OnApplicationPause(bool pause)
	{
	}
}
