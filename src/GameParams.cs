using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class GameParams
{
	public static readonly GameParams Instance = new GameParams();
	
	public string CurrentSceneName = string.Empty;
	public string resolutionSuffix = string.Empty;
	public List<string> NavigationPath = new List<string>();
	public string UserId = string.Empty;
	public string UserName = string.Empty;
	public string UserHash = string.Empty;
	public string GooglePlayPublicKey = string.Empty;
	public DailyBonusData DailyBonus;
	public int CurrentServerId;
	public JackpotWinnerData LastJackpot;
	public List<ServerData> GameServers = new List<ServerData>();
	public List<ServerData> BuddyServers = new List<ServerData>();
	public List<PaymentPackageData> PaymentPackages = new List<PaymentPackageData>();
	
	private GameParams()
	{
		if (GetPreference("device_id") == string.Empty)
		{
			SetPreference("device_id", SystemInfo.deviceUniqueIdentifier);
		}// if
	}// GameParams
	
	public double ScratchPrize
	{
		get { return DailyBonus != null ? DailyBonus.Prize : 0; }
	}// ScratchPrize
	
	public bool IsFBUser()
	{
		return GetPreference("user_fb_id") != string.Empty;
	}// IsFBUser
	
	public string GetPreference(string key)
	{
		return PlayerPrefs.GetString(key);
	}// GetPreference
	
	public void SetPreference(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}// SetPreference
	
	public void DeserializeServersData(XmlNode node)
	{
		GameServers = ReadServers(node);
	}// DeserializeServersData
	
	public void DeserializeBuddyServers(XmlNode node)
	{
		BuddyServers = ReadServers(node);
	}// DeserializeBuddyServers
	
	private List<ServerData> ReadServers(XmlNode node)
	{
		List<ServerData> servers = new List<ServerData>();
		foreach (XmlNode server in node.ChildNodes)
		{
			servers.Add(new ServerData(server));
		}// foreach
		return servers;
	}// ReadServers
	
	public void DeserializePaymentPackages(XmlNode node)
	{
		PaymentPackages.Clear();
		foreach (XmlNode package in node.ChildNodes)
		{
			PaymentPackages.Add(new PaymentPackageData(package));
		}// foreach
	}// DeserializePaymentPackages
}// class GameParams
