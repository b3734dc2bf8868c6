using System;
using System.Collections;
using SmartFoxClientAPI;
using UnityEngine;

public class SFSController : MonoBehaviour
{
	private static SFSController _instance = null;
	
	public static SFSController Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("_SFSController");
				DontDestroyOnLoad(go); // make it unloadable for scene switching
				
				_instance = go.AddComponent<SFSController>();
				_instance.Init();
			}// if
			
			return _instance;
		}// get
	}// Instance
	
	public delegate void OnJackpotWonDelegate(JackpotWinnerData data);
	public event OnJackpotWonDelegate onJackpotWon;
	
	public delegate void OnLotteryDelegate(LotteryData data);
	public event OnLotteryDelegate onLottery;
	
	public delegate void OnNewBonusCardDelegate(CardData card, bool awarded);
	public event OnNewBonusCardDelegate onNewBonusCard;
	
	public delegate void OnCashOutDelegate(double reward);
	public event OnCashOutDelegate onCashOut;
	
	private void Init()
	{
		SmartFox.Connection = new SmartFoxClient();
		SFSEvent.onExtensionResponse += OnExtensionResponse;
		BackendController.Instance.onGetInitResponse += Connect;
		BackendController.Instance.onGetMobileInitResponse += Connect;
		Connect();
	}// Init
	
	private void Connect()
	{
		if (GameParams.Instance.GameServers.Count > 0 && !SmartFox.Connection.IsConnected)
		{
			ServerData server = GameParams.Instance.GameServers[0];
			GameParams.Instance.CurrentServerId = server.Id;
			SmartFox.Connection.Connect(server.Ip, server.Port);
		}// if
	}// Connect
	
	// The game server's extension responses: "_cmd" and its fields
	// jackpotWon: name, amount; lottery: number, prize; newBonusCard: rank, suit, awarded; cashOut: reward
	private void OnExtensionResponse(Hashtable data)
	{
		switch ((string)data["_cmd"])
		{
			case "jackpotWon":
				if (onJackpotWon != null)
					onJackpotWon(new JackpotWinnerData(data));
				break;
			case "lottery":
				if (onLottery != null)
					onLottery(new LotteryData(data));
				break;
			case "newBonusCard":
				if (onNewBonusCard != null)
					onNewBonusCard(new CardData(data), Convert.ToBoolean(data["awarded"]));
				break;
			case "cashOut":
				if (onCashOut != null)
					onCashOut(Convert.ToDouble(data["reward"]));
				break;
		}// switch
	}// OnExtensionResponse
}// class SFSController
