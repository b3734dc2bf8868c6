/*
 * Talks to an HTTP backend through Unity's WWW class. Each public Send method builds a URL or POST
 * form and signs it with an MD5 hash of the user's identity plus a fixed salt. It then starts a
 * coroutine that waits for the reply, parses the body as XML and copies nodes into shared
 * singletons such as GameParams, FriendsList, BuddyList and LeaderboardList, raising an event
 * where the section defines one. Transport errors and exceptions are reported as text through
 * SFSEvent.onAdminMessage, if it has a subscriber. Facebook-signed requests read
 * FacebookController's UserId and access token; mobile requests read the stored device_id
 * preference.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using SmartFoxClientAPI;
using UnityEngine;
using SmartFoxClientAPI.Util;

/// <summary>
/// Singleton component on its own persistent GameObject; every request coroutine runs on it, so
/// pending replies survive scene loads.
/// </summary>
public class BackendController : MonoBehaviour
{
	/// <summary>
	/// Base for every endpoint; each request appends the endpoint name and then its parameters as
	/// path segments or form fields.
	/// </summary>
	public static string BACKEND_SEVICE_URL = "https://www.poker-backend.example/api/fst_poker/";
	public static string PING_URL = "https://www.google.com";
	private static BackendController _instance = null;
	
	public static BackendController Instance
	{
		get
	    {
	    	// Created lazily on first access; Init runs before the instance is returned, so
	    	// callers always get an initialised component.
	    	if (_instance == null)
	    	{
				GameObject go = new GameObject("_BackendController");
				DontDestroyOnLoad(go); // make it unloadable for scene switching
	    		
	    		_instance = go.AddComponent<BackendController>();
				_instance.Init();
	    	}// if
	    	
	    	return _instance;
	    }// get
	}// Instance
	    
	//======================================================================
	// Methods:
	//======================================================================
	private void OnDestroy()
	{
		// Stopping the coroutines drops any pending replies, so their handlers and events never
		// run after this component is gone.
		StopAllCoroutines();
		
		// Clearing only when the static points at this component means destroying a stray
		// duplicate leaves the live singleton in place.
		if (_instance == this)
		{
			_instance = null;
		}// if
	}// OnDestroy
	
	/// <summary>
	/// Called once by Instance right after AddComponent and does no work.
	/// </summary>
	private void Init()
	{
	}// Init
	
	
	/// <summary>
	/// Returns at once; a failure is reported later through onAdminMessage, while success produces
	/// no signal at all.
	/// </summary>
	public void IsConnectionOk()
	{
		WWW www = new WWW(PING_URL); // ping
		StartCoroutine(checkConnection(www));
	}// IsConnectionOk
	
	private IEnumerator checkConnection(WWW www)
	{
        // Yielding a WWW suspends the coroutine until the download finishes or fails, after which
        // error and text can be read.
        yield return www;
		
        if (www.error != null)
        {
		    if (SFSEvent.onAdminMessage != null)
		    {
		    	SFSEvent.onAdminMessage(www.error + "\nPlease, check your Internet connection and re-start application!");
		    }
        }// if
    }// checkConnection
	
	
	
	//===============================================================================
	// Send Init Request
	//===============================================================================
	public delegate void OnGetInitResponseDelegate();
	/// <summary>
	/// Raised with no arguments after a successful init reply has been applied; not raised on a
	/// network error or on any exception while parsing.
	/// </summary>
	public event OnGetInitResponseDelegate onGetInitResponse;
	
    public void SendInitRequest()
    {
		// Both values are placed directly into the path, so the Facebook session must already have
		// a token and RequestMyData must have filled UserId.
		string accessToken = FacebookController.Instance.GetAccessToken();
		string userId = FacebookController.Instance.UserId;
		// MD5 of user id, then token, then the fixed salt; the same concatenation order appears in
		// every Facebook-signed request in this class.
		string md5 = Utility.CreateMD5Hash(userId + accessToken + "YOUR_HASH_SALT");
		// Init and refreshBuddies select the reply format with a query string, while the other
		// endpoints use a /format/xml path segment.
		string url = BACKEND_SEVICE_URL + "init"
			             + "/token/" + accessToken
			             + "/uid/" + userId
			             + "/hash/" + md5
			             + "?format=xml";
        WWW www = new WWW(url);
		
		StartCoroutine(WaitForInitResponse(www));
    }// SendInitRequest
	
	
	/// <summary>
	/// Applies each optional section of the init reply on its own: a missing node is skipped and
	/// the remaining sections are still processed.
	/// </summary>
	private IEnumerator WaitForInitResponse(WWW www)
	{
        yield return www;
		
        if (www.error == null)
        {
			// An exception anywhere in here, from malformed XML to a failing deserializer, stops
			// the remaining sections; sections already applied stay applied and onGetInitResponse
			// is not raised.
			try
			{
	        	XmlDocument xmlDoc = new XmlDocument();
        		xmlDoc.LoadXml(www.text);
        		
        		XmlNode rootNode = xmlDoc.DocumentElement;
				
				// get userData node
				XmlNode userData = XmlUtil.GetSingleNode(rootNode, "./userData");
				if (userData != null)
				{
					// get values attributes
					string userId = XmlUtil.GetString(userData, "./player_id");
					string userName = XmlUtil.GetString(userData, "./username");
					
					// set values
					GameParams.Instance.UserId = userId;
					GameParams.Instance.UserName = userName;
				}// if userData
				
				// get gameServers node
				XmlNode gameServers = XmlUtil.GetSingleNode(rootNode, "./gameServers");
				if (gameServers != null)
				{
					GameParams.Instance.DeserializeServersData(gameServers);
				}// if gameServers
				
				// get buddyServers node
				XmlNode buddyServers = XmlUtil.GetSingleNode(rootNode, "./buddyServers");
				if (buddyServers != null)
				{
					GameParams.Instance.DeserializeBuddyServers(buddyServers);
				}// if buddyServers
				
				// get all friends node
				XmlNode allFriends = XmlUtil.GetSingleNode(rootNode, "./allFriends");
				if (allFriends != null)
				{
					FriendsList.Instance.DeserializeXML(allFriends);
				}// if allFriends
				
				// get suggested friends node
				XmlNode suggestedFriends = XmlUtil.GetSingleNode(rootNode, "./suggestedFriends");
				if (suggestedFriends != null)
				{
					// Suggested friends go to the same FriendsList deserializer right after the
					// all-friends section.
					FriendsList.Instance.DeserializeXML(suggestedFriends);
				}// if suggestedFriends
				
				// get online buddies node
				XmlNode onlineBuddies = XmlUtil.GetSingleNode(rootNode, "./onlineBuddies");
				if (onlineBuddies != null)
				{
					BuddyList.Instance.DeserializeXML(onlineBuddies);
				}// if onlineBuddies
				
				// get daily bonus node
				XmlNode dailyBonus = XmlUtil.GetSingleNode(rootNode, "./dailyBonus");
				if (dailyBonus != null)
				{
					GameParams.Instance.DailyBonus = new DailyBonusData(dailyBonus);
				}// if dailyBonus
				
				// get payment packages
				XmlNode paymentPackages = XmlUtil.GetSingleNode(rootNode, "./paymentPackages");
				if (paymentPackages != null)
				{
					GameParams.Instance.DeserializePaymentPackages(paymentPackages);
				}// if paymentPackages
				
				// get hash
				string userHash = XmlUtil.GetString(rootNode, "./userHash");
				GameParams.Instance.UserHash = userHash;
				
				// get google play public key
				if(XmlUtil.GetSingleNode(rootNode, "./googlePlayPublicKey") != null)
				{
					string key = XmlUtil.GetString(rootNode, "./googlePlayPublicKey");
					GameParams.Instance.GooglePlayPublicKey = key;
				}
				
				// get xpromo host
				XmlNode promoHost = XmlUtil.GetSingleNode(rootNode, "./norsalinXpromoHost");
				if (promoHost != null)
				{
					// The value is read again by path from the root rather than from the promoHost
					// node already found.
					PromotionController.Instance.PromoHost = XmlUtil.GetString(rootNode, "./norsalinXpromoHost");
				}// if host
				
				// respond
				if (onGetInitResponse != null)
				{
					onGetInitResponse();
				}// if onGetInitResponse
			}
			catch (Exception e)
			{
			    if (SFSEvent.onAdminMessage != null)
			    {
			    	SFSEvent.onAdminMessage("Error: " + e.Message);
			    }
			}// try-catch
		}
		else
		{
            if (SFSEvent.onAdminMessage != null)
		    {
		    	SFSEvent.onAdminMessage("Data request is failed!\n" + www.error);
		    }
		}// if-else

    }// WaitForInitResponse
	
	
	//===============================================================================
	// Send BuddyList Request
	//===============================================================================
	public void SendBuddyListRequest()
	{
		string accessToken = FacebookController.Instance.GetAccessToken();
		string userId = FacebookController.Instance.UserId;
		string md5 = Utility.CreateMD5Hash(userId + accessToken + "YOUR_HASH_SALT");
		string url = BACKEND_SEVICE_URL + "refreshBuddies"
			             + "/token/" + accessToken
			             + "/uid/" + userId
			             + "/hash/" + md5
			             + "?format=xml";
        WWW www = new WWW(url);
        
        // In the macOS editor the WWW is still created, which starts the request, but nothing
        // waits for it, so the buddy list is never refreshed there.
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
			StartCoroutine(WaitForBuddyListResponse(www));
		}// if
	}// SendBuddyListRequest
	
	/// <summary>
	/// Only BuddyList is updated from onlineBuddies, and no event is raised when it finishes.
	/// </summary>
	private IEnumerator WaitForBuddyListResponse(WWW www)
	{
        yield return www;
		
        if (www.error == null)
        {
			try
			{
	        	XmlDocument xmlDoc = new XmlDocument();
        		xmlDoc.LoadXml(www.text);
        		
        		XmlNode rootNode = xmlDoc.DocumentElement;
				
				// get online buddies node
				XmlNode onlineBuddies = XmlUtil.GetSingleNode(rootNode, "./onlineBuddies");
				if (onlineBuddies != null)
				{
					BuddyList.Instance.DeserializeXML(onlineBuddies);
				}// if node
			}
			catch (Exception e)
			{
			    if (SFSEvent.onAdminMessage != null)
			    {
			    	SFSEvent.onAdminMessage("Error: " + e.Message);
			    }
			}// try-catch
		}
		else
		{
            if (SFSEvent.onAdminMessage != null)
		    {
		    	SFSEvent.onAdminMessage("Data request is failed!\n" + www.error);
		    }
		}// if-else

    }// WaitForBuddyListResponse
    
    
    
    //===============================================================================
	// Modify BuddyList
	//===============================================================================
	public delegate void OnModifyBuddyResponseDelegate(int result);
	/// <summary>
	/// Raised with the integer parsed from buddyUpdate; a reply without that node raises nothing.
	/// </summary>
	public event OnModifyBuddyResponseDelegate onModifyBuddyResponse;
	
    /// <summary>
    /// Sends its parameters as a POST form rather than path segments; the local buddy list is only
    /// touched for action "add" or "delete", other values still raise the event.
    /// </summary>
    public void SendMoifyBuddyRequest(string buddyId, string action)
    {
	    string accessToken = FacebookController.Instance.GetAccessToken();
		string userId = FacebookController.Instance.UserId;
		string md5 = Utility.CreateMD5Hash(userId + accessToken + "YOUR_HASH_SALT");
		
        WWWForm form = new WWWForm();
        form.AddField("uid", userId);
        form.AddField("buddy_id", buddyId);
        form.AddField("action", action);
        form.AddField("token", accessToken);
        form.AddField("hash", md5);
		
		string url = BACKEND_SEVICE_URL + "modifyBuddies"
			             + "/format/xml";
        WWW www = new WWW(url, form);
		
		StartCoroutine(WaitForModifyBuddyResponsed(www, buddyId, action));
    }// SendMoifyBuddyRequest
    
	
	/// <summary>
	/// buddyId and action are carried into the coroutine so the local list can be changed once the
	/// reply arrives.
	/// </summary>
	private IEnumerator WaitForModifyBuddyResponsed(WWW www, string buddyId, string action)
	{
        yield return www;
		
        if (www.error == null)
        {
			try
			{
	        	XmlDocument xmlDoc = new XmlDocument();
        		xmlDoc.LoadXml(www.text);
        		
        		XmlNode rootNode = xmlDoc.DocumentElement;
				
				// get updating result
				XmlNode buddyUpdate = XmlUtil.GetSingleNode(rootNode, "./buddyUpdate");
				if (buddyUpdate != null)
				{
					// int.Parse throws on non-numeric text, which lands in the catch block, so
					// neither the local list nor the event is updated.
					int result = int.Parse(XmlUtil.GetString(rootNode, "./buddyUpdate"));
					
					// The local change does not depend on result; for example a result of 0 with
					// action "delete" still removes the buddy.
					if (! string.IsNullOrEmpty(buddyId) && ! string.IsNullOrEmpty(action))
					{
						// update on delete
						if (action == "delete")
						{
							BuddyList.Instance.RemoveBuddy(buddyId);
							
						}
						// update on add
						else if (action == "add")
						{
							// The buddy is built from UserList's data; if that user is not found
							// there, nothing is added locally but the event still fires.
							UserData user = UserList.Instance.GetUserData(buddyId);
							if(user != null)
							{
								BuddyData buddy = new BuddyData(user);
								// The new entry is marked online and given the current server id
								// from GameParams.
								buddy.IsOnline = true;
								buddy.ServerId = GameParams.Instance.CurrentServerId;
								BuddyList.Instance.AddBuddy(buddy);
							}
						}// if action
					}
					
					// respond
					if (onModifyBuddyResponse != null)
					{
						onModifyBuddyResponse(result);
					}// if
				}// node
			}
			catch (Exception e)
			{
			    if (SFSEvent.onAdminMessage != null)
			    {
			    	SFSEvent.onAdminMessage("Error:\n" + e.Message);
			    }
			}// try-catch
		}
		else
		{
            if (SFSEvent.onAdminMessage != null)
		    {
		    	SFSEvent.onAdminMessage("Data request is failed!\n" + www.error);
		    }
		}// if-else
    }// WaitForModifyBuddyResponsed
    
    
    //===============================================================================
	// Verify Payment
	//===============================================================================
	public delegate void OnVerifyPaymentResponseDelegate(string result);
	/// <summary>
	/// Receives the raw verifyReceipt text; interpreting it is left to the subscriber.
	/// </summary>
	public event OnVerifyPaymentResponseDelegate onVerifyPaymentResponse;
	
    /// <summary>
    /// Facebook users sign with uid and token, everyone else with the stored device_id, and each
    /// kind posts to its own endpoint; the purchase fields are the same in both branches.
    /// </summary>
    public void SendVerifyPaymentRequest(string orderId, string packageId, string jsonSig, string signature)
    {
	    string md5 = string.Empty;
	    string url = string.Empty;
	    WWWForm form = new WWWForm();
        if (GameParams.Instance.IsFBUser())
        {
		    string accessToken = FacebookController.Instance.GetAccessToken();
			string userId = FacebookController.Instance.UserId;
			md5 = Utility.CreateMD5Hash(userId + accessToken + "YOUR_HASH_SALT");
	        
	        form.AddField("token", accessToken);
	        form.AddField("uid", userId);
	        form.AddField("hash", md5);
	        form.AddField("order_id", orderId);
	        form.AddField("package_id", packageId);
	        form.AddField("json_sig", jsonSig);
	        form.AddField("signature", signature);
	        
	        url = BACKEND_SEVICE_URL + "verifyAndroidPayments"
			             + "/format/xml";
		} else
		{
			// GetPreference must return an object for device_id, otherwise ToString throws before
			// any request is sent.
			string deviceID = GameParams.Instance.GetPreference("device_id").ToString();
			md5 = Utility.CreateMD5Hash(deviceID + "YOUR_HASH_SALT");
			form.AddField("device_id", deviceID);
	        form.AddField("hash", md5);
	        form.AddField("order_id", orderId);
	        form.AddField("package_id", packageId);
	        form.AddField("json_sig", jsonSig);
	        form.AddField("signature", signature);
	        
	        url = BACKEND_SEVICE_URL + "verifyAndroidMobilePayments"
			             + "/format/xml";
		}// else
		
        WWW www = new WWW(url, form);
		
		StartCoroutine(WaitForVerifyPayementResponse(www));
    }// SendVerifyPaymentRequest
    
    /// <summary>
    /// Same split as SendVerifyPaymentRequest, posting the receipt id and the store user id as
    /// receipt and awsuid; both variants share one reply handler.
    /// </summary>
    public void SendVerifyAmazonPaymentRequest(string amazonUserId, string receiptId, string packageId)
    {
	    string md5 = string.Empty;
	    string url = string.Empty;
	    WWWForm form = new WWWForm();
        if (GameParams.Instance.IsFBUser())
        {
		    string accessToken = FacebookController.Instance.GetAccessToken();
			string userId = FacebookController.Instance.UserId;
			md5 = Utility.CreateMD5Hash(userId + accessToken + "YOUR_HASH_SALT");
	        
	        form.AddField("token", accessToken);
	        form.AddField("uid", userId);
	        form.AddField("hash", md5);
	        form.AddField("receipt", receiptId);
	        form.AddField("package_id", packageId);
	        form.AddField("awsuid", amazonUserId);
	        url = BACKEND_SEVICE_URL + "verifyAmazonPayments"
			             + "/format/xml";
		} else
		{
			string deviceID = GameParams.Instance.GetPreference("device_id").ToString();
			md5 = Utility.CreateMD5Hash(deviceID + "YOUR_HASH_SALT");
			form.AddField("device_id", deviceID);
	        form.AddField("hash", md5);
	        form.AddField("receipt", receiptId);
	        form.AddField("package_id", packageId);
	        form.AddField("awsuid", amazonUserId);
	        url = BACKEND_SEVICE_URL + "verifyAmazonMobilePayments"
			             + "/format/xml";
		}// else
		
        WWW www = new WWW(url, form);
		
		StartCoroutine(WaitForVerifyPayementResponse(www));
    }// SendVerifyAmazonPaymentRequest
    
	
	/// <summary>
	/// Shared by both payment kinds, so the event alone does not say which store the result came
	/// from; it fires whenever the XML parses, whether or not verifyReceipt is present.
	/// </summary>
	private IEnumerator WaitForVerifyPayementResponse(WWW www)
	{
        yield return www;
		
        if (www.error == null)
        {
			try
			{
	        	XmlDocument xmlDoc = new XmlDocument();
        		xmlDoc.LoadXml(www.text);
        		
        		XmlNode rootNode = xmlDoc.DocumentElement;
				
				string verifyReceipt = XmlUtil.GetString(rootNode, "./verifyReceipt");
				if (onVerifyPaymentResponse != null)
				{
					onVerifyPaymentResponse(verifyReceipt);
				}
			}
			catch (Exception e)
			{
			    if (SFSEvent.onAdminMessage != null)
			    {
			    	SFSEvent.onAdminMessage("Error:\n" + e.Message);
			    }
			}// try-catch
		}
		else
		{
            if (SFSEvent.onAdminMessage != null)
		    {
		    	SFSEvent.onAdminMessage("Data request is failed!\n" + www.error);
		    }
		}// if-else
    }// WaitForVerifyPayementResponse
    
    
    
    //===============================================================================
	// Request Leaderboard Country Top
	//===============================================================================
    public void SendLeaderboardCountryTopRequest(string countryId)
    {
    	// Non-Facebook users get no request and no callback.
    	if (GameParams.Instance.IsFBUser())
       	{
			string accessToken = FacebookController.Instance.GetAccessToken();
			string userId = FacebookController.Instance.UserId;
			string md5 = Utility.CreateMD5Hash(userId + accessToken + "YOUR_HASH_SALT");
			string url = BACKEND_SEVICE_URL + "countryTop"
				             + "/token/" + accessToken
				             + "/uid/" + userId
				             + "/hash/" + md5
				             + "/countryId/" + countryId
				             + "/format/xml";
	        WWW www = new WWW(url);
			
			StartCoroutine(WaitForLeaderboardCountryTopResponse(www));
    	}// if           
    }// SendLeaderboardCountryTopRequest
    
    /// <summary>
    /// countryTop is passed to DeserializeTopPlayers without a null check, with 2 as its second
    /// argument; a missing node is left to that method.
    /// </summary>
    private IEnumerator WaitForLeaderboardCountryTopResponse(WWW www)
	{
        yield return www;
		
        if (www.error == null)
        {
			try
			{
	        	XmlDocument xmlDoc = new XmlDocument();
        		xmlDoc.LoadXml(www.text);
        		
        		XmlNode rootNode = xmlDoc.DocumentElement;
				
				// get countryTop node
				XmlNode countryTop = XmlUtil.GetSingleNode(rootNode, "./countryTop");
				
				// set values
				LeaderboardList.Instance.DeserializeTopPlayers(countryTop, 2);
			}
			catch (Exception e)
			{
			    if (SFSEvent.onAdminMessage != null)
			    {
			    	SFSEvent.onAdminMessage("Error:\n" + e.Message);
			    }
			}// try-catch
		}
		else
		{
            if (SFSEvent.onAdminMessage != null)
		    {
		    	SFSEvent.onAdminMessage("Data request is failed!\n" + www.error);
		    }
		}// if-else
    }// WaitForLeaderboardCountryTopResponse
    
    
    //===============================================================================
	// Request Leaderboard Friends Top
	//===============================================================================
	
    public void SendLeaderboardFriendsTopRequest()
    {
	    if (GameParams.Instance.IsFBUser())
       	{
			string accessToken = FacebookController.Instance.GetAccessToken();
			string userId = FacebookController.Instance.UserId;
			string md5 = Utility.CreateMD5Hash(userId + accessToken + "YOUR_HASH_SALT");
			// uid comes before token in this path, the reverse of the countryTop request.
			string url = BACKEND_SEVICE_URL + "friendsTop"
				             + "/uid/" + userId
				             + "/token/" + accessToken
				             + "/hash/" + md5
				             + "/format/xml";
	        WWW www = new WWW(url);
			
			StartCoroutine(WaitForLeaderboardFriendsTopResponse(www));
    	}// if     
    }// SendLeaderboardFriendsTopRequest
    
    /// <summary>
    /// Same flow as the country handler, but reads friendsTop and passes 0 as the second argument.
    /// </summary>
    private IEnumerator WaitForLeaderboardFriendsTopResponse(WWW www)
	{
        yield return www;
		
        if (www.error == null)
        {
			try
			{
	        	XmlDocument xmlDoc = new XmlDocument();
        		xmlDoc.LoadXml(www.text);
        		
        		XmlNode rootNode = xmlDoc.DocumentElement;
				
				// get node
				XmlNode friendsTop = XmlUtil.GetSingleNode(rootNode, "./friendsTop");
				
				// set values
				LeaderboardList.Instance.DeserializeTopPlayers(friendsTop, 0);
			}
			catch (Exception e)
			{
			    if (SFSEvent.onAdminMessage != null)
			    {
			    	SFSEvent.onAdminMessage("Error:\n" + e.Message);
			    }
			}// try-catch
		}
		else
		{
            if (SFSEvent.onAdminMessage != null)
		    {
		    	SFSEvent.onAdminMessage("Data request is failed!\n" + www.error);
		    }
		}// if-else
    }// WaitForLeaderboardFriendsTopResponse
    
    
    //===============================================================================
	// Send Mobile Init Request
	//===============================================================================
    public delegate void OnGetMobileInitResponseDelegate();
	/// <summary>
	/// Raised after a mobile init reply passes the device check and is applied; not raised on
	/// failure or device id mismatch.
	/// </summary>
	public event OnGetMobileInitResponseDelegate onGetMobileInitResponse;
	
    public void SendMobileInitRequest(string userName)
    {
    	// A null or empty name returns before anything is sent, so no reply or event follows.
    	if (string.IsNullOrEmpty(userName))
    	{
    		return;
    	}// if
    	
    	
    	string deviceID = GameParams.Instance.GetPreference("device_id").ToString();
    	// A constant email value is sent, escaped the same way as the user name.
    	const string email = "@";
    	
		// Mobile requests are signed with the device id and the salt only, not with any Facebook
		// data.
		string md5 = Utility.CreateMD5Hash(deviceID + "YOUR_HASH_SALT");
		
		string url = BACKEND_SEVICE_URL + "initMobi"
			             + "/device_id/" + deviceID
			             + "/username/" + WWW.EscapeURL(userName)
			             + "/email/" + WWW.EscapeURL(email)
			             + "/hash/" + md5
			             + "/format/xml";
        WWW www = new WWW(url);
		
		StartCoroutine(WaitForMobileInitResponse(www));
    }// SendMobileInitRequest
    
    /// <summary>
    /// Follows WaitForInitResponse but has no friends or buddy sections and checks the device id
    /// first.
    /// </summary>
    private IEnumerator WaitForMobileInitResponse(WWW www)
	{
        yield return www;
		
        if (www.error == null)
        {
			try
			{
	        	XmlDocument xmlDoc = new XmlDocument();
        		xmlDoc.LoadXml(www.text);
        		
        		XmlNode rootNode = xmlDoc.DocumentElement;
				
				// get userData node
				XmlNode userData = XmlUtil.GetSingleNode(rootNode, "./userData");
				if (userData != null)
				{
					// test match of device IDs
					string deviceId = XmlUtil.GetString(userData, "./device_id");
					// The returned device id must equal the local one; on a mismatch yield break
					// ends the coroutine before UserId, servers or any later section are set, and
					// onGetMobileInitResponse is not raised.
					if (deviceId != GameParams.Instance.GetPreference("device_id").ToString())
					{
						 if (SFSEvent.onAdminMessage != null)
						 {
						 	SFSEvent.onAdminMessage("Incorrect Device ID!");
						 }// if
						 
						 yield break;
					}// if
					
					// get values attributes
					string userId = XmlUtil.GetString(userData, "./player_id");
					string userName = XmlUtil.GetString(userData, "./username");
					
					// set values
					GameParams.Instance.UserId = userId;
					GameParams.Instance.UserName = userName;
					
					// The server's name is saved as a preference only when none is stored, so a
					// name already saved locally is kept.
					if (string.IsNullOrEmpty(GameParams.Instance.GetPreference("user_name").ToString()))
					{
						GameParams.Instance.SetPreference("user_name", userName);
					}// if
				}// if userData
				
				// get gameServers node
				XmlNode gameServers = XmlUtil.GetSingleNode(rootNode, "./gameServers");
				if (gameServers != null)
				{
					GameParams.Instance.DeserializeServersData(gameServers);
				}// if gameServers
				
				// get daily bonus node
				XmlNode dailyBonus = XmlUtil.GetSingleNode(rootNode, "./dailyBonus");
				if (dailyBonus != null)
				{
					GameParams.Instance.DailyBonus = new DailyBonusData(dailyBonus);
				}// if dailyBonus
				
				// get payment packages
				XmlNode paymentPackages = XmlUtil.GetSingleNode(rootNode, "./paymentPackages");
				if (paymentPackages != null)
				{
					GameParams.Instance.DeserializePaymentPackages(paymentPackages);
				}// if paymentPackages
				
				// get hash
				string userHash = XmlUtil.GetString(rootNode, "./userHash");
				GameParams.Instance.UserHash = userHash;
				
				// get google play public key
				if(XmlUtil.GetSingleNode(rootNode, "./googlePlayPublicKey") != null)
				{
					string key = XmlUtil.GetString(rootNode, "./googlePlayPublicKey");
					GameParams.Instance.GooglePlayPublicKey = key;
				}// if
				
				// get xpromo host
				XmlNode promoHost = XmlUtil.GetSingleNode(rootNode, "./norsalinXpromoHost");
				if (promoHost != null)
				{
					PromotionController.Instance.PromoHost = XmlUtil.GetString(rootNode, "./norsalinXpromoHost");
				}// if host
				
				// respond
				if (onGetMobileInitResponse != null)
				{
					onGetMobileInitResponse();
				}// if onGetMobileInitResponse
			}
			catch (Exception e)
			{
			    if (SFSEvent.onAdminMessage != null)
			    {
			    	SFSEvent.onAdminMessage("Error: " + e.Message);
			    }
			}// try-catch
		}
		else
		{
            if (SFSEvent.onAdminMessage != null)
		    {
		    	SFSEvent.onAdminMessage("Data request is failed!\n" + www.error);
		    }
		}// if-else

    }// WaitForMobileInitResponse
    
    //===============================================================================
	// Send FB Mobile Merge Request
	//===============================================================================
    public delegate void OnFBMobileMergeResponseDelegate(string result);
	/// <summary>
	/// Receives the text of the userData node; raised only when that node exists.
	/// </summary>
	public event OnFBMobileMergeResponseDelegate onFBMobileMergeResponse;
	
    /// <summary>
    /// Sends the device id together with the Facebook uid and token, so both a stored device_id and
    /// a Facebook session are needed; the hash covers only uid and token.
    /// </summary>
    public void SendFBMobileMergeRequest()
    {
		string deviceID = GameParams.Instance.GetPreference("device_id").ToString();
		string accessToken = FacebookController.Instance.GetAccessToken();
		string userId = FacebookController.Instance.UserId;
		string md5 = Utility.CreateMD5Hash(userId + accessToken + "YOUR_HASH_SALT");
		
		string url = BACKEND_SEVICE_URL + "mobileFbMerge"
			             + "/device_id/" + deviceID
			             + "/uid/" + userId
			             + "/token/" + accessToken
			             + "/hash/" + md5
			             + "/format/xml";
        WWW www = new WWW(url);
		
		StartCoroutine(WaitForFBMobileMergeResponse(www));
    }// SendFBMobileMergeRequest
    
    private IEnumerator WaitForFBMobileMergeResponse(WWW www)
	{
        yield return www;
		
        if (www.error == null)
        {
			try
			{
	        	XmlDocument xmlDoc = new XmlDocument();
        		xmlDoc.LoadXml(www.text);
        		
        		XmlNode rootNode = xmlDoc.DocumentElement;
				// get userData node
				XmlNode userData = XmlUtil.GetSingleNode(rootNode, "./userData");
				if (userData != null)
				{
					// The whole text of userData is read again by path from the root and passed on
					// as is.
					string result = XmlUtil.GetString(rootNode, "./userData");
					
					// respond
					if (onFBMobileMergeResponse != null)
					{
						onFBMobileMergeResponse(result);
					}// if onFBMobileMergeResponse
					
				}// if userData
			}
			catch (Exception e)
			{
			    if (SFSEvent.onAdminMessage != null)
			    {
			    	SFSEvent.onAdminMessage("Error: " + e.Message);
			    }
			}// try-catch
		}
		else
		{
            if (SFSEvent.onAdminMessage != null)
		    {
		    	SFSEvent.onAdminMessage("Data request is failed!\n" + www.error);
		    }
		}// if-else

    }// WaitForFBMobileMergeResponse
    
    
}// class BackendController
