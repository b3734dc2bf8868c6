/*
 * Wraps the Prime31 Facebook Android plugin as a persistent singleton. Init limits login to single
 * sign-on and starts the plugin, Login asks for read permissions, and once the plugin reports an
 * open, valid session RequestMyData fetches the user's profile. The profile's id and first name
 * are kept here and saved as preferences, then onUserAuthenticated is raised. UserId stays empty
 * until that fetch succeeds, and BackendController reads it together with GetAccessToken to sign
 * its requests.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;
using SmartFoxClientAPI;

public class FacebookController : MonoBehaviourGUI 
{
	//======================================================================
	// Instance:
	//======================================================================
	private static FacebookController _instance = null;
	
	//======================================================================
	// Fields:
	//======================================================================
	private string _userId = string.Empty;
	/// <summary>
	/// Empty until RequestMyData succeeds; it can also be set from outside.
	/// </summary>
	public string UserId
	{
		get { return _userId; }
		set { _userId = value; }
	}
	
	private string _firstName = string.Empty;
	public string FirstName
	{
		get { return _firstName; }
		set { _firstName = value; }
	}
	
	//======================================================================
	// Events:
	//======================================================================
	public delegate void OnUserAuthenticatedDelegate();
	/// <summary>
	/// Raised only after getMe returns a non-null result with no error, once the id and name are
	/// saved.
	/// </summary>
	public event OnUserAuthenticatedDelegate onUserAuthenticated;
	
	//======================================================================
    // Properties:
	//======================================================================
    public static FacebookController Instance
	{
		get
	    {
	    	// The first access also runs Init, which starts the Facebook plugin.
	    	if (_instance == null)
	    	{
				GameObject go = new GameObject("_FacebookController");
				DontDestroyOnLoad(go); // make it unloadable for scene switching
	    		
	    		_instance = go.AddComponent<FacebookController>();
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
		if (_instance == this)
		{
			_instance = null;
		}// if
	}// OnDestroy
	
	private void Init()
	{
		// The login behaviour is set before init so that it is in place when the plugin starts.
		FacebookAndroid.setSessionLoginBehavior( FacebookSessionLoginBehavior.SSO_ONLY );
		
		FacebookAndroid.init( true );
	}// Init
	
	
	public string GetAccessToken()
	{
		return FacebookAndroid.getAccessToken();
	}// GetAccessToken
	
	//======================================================================
	// Listeners:
	//======================================================================
	void OnEnable()
	{
		// Every += here has a matching -= in OnDisable, so a disabled or destroyed component stops
		// receiving plugin callbacks.
		FacebookManager.sessionOpenedEvent += OnSessionOpenedEvent;
		FacebookManager.loginFailedEvent += OnLoginFailedEvent;
		FacebookManager.preLoginSucceededEvent += OnPreLoginSucceededEvent;
		FacebookManager.reauthorizationFailedEvent += OnReauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent += OnReauthorizationSucceededEvent;
		FacebookManager.graphRequestCompletedEvent += OnGraphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent += OnFacebookCustomRequestFailed;
	}// OnEnable
	
	void OnDisable()
	{
		FacebookManager.sessionOpenedEvent -= OnSessionOpenedEvent;
		FacebookManager.loginFailedEvent -= OnLoginFailedEvent;
		FacebookManager.preLoginSucceededEvent -= OnPreLoginSucceededEvent;
		FacebookManager.reauthorizationFailedEvent -= OnReauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= OnReauthorizationSucceededEvent;
		FacebookManager.graphRequestCompletedEvent -= OnGraphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent -= OnFacebookCustomRequestFailed;
	}// OnDisable
	
	public void Login()
	{
		string[] readPermissions = new string[] { "public_profile", "email", "user_friends" };
		FacebookAndroid.loginWithReadPermissions( readPermissions );
	}// Login
	
	
	public void Logout()
	{
		FacebookAndroid.logout();
	}// Logout

	
	public void RequestMyData()
	{    
		// The lambda runs when the graph reply arrives; RequestMyData itself returns at once.
		Facebook.instance.getMe( ( error, result ) =>
		{
			// Some error occurred
			if (error != null)
			{
				if (SFSEvent.onAdminMessage != null)
			    {
			    	SFSEvent.onAdminMessage("Request for user's data is failed!\n" + error);
			    }
			    
				return;
			}// if
			
			// A null result without an error is only logged, so neither preferences nor the event
			// are touched.
			if( result == null )
			{
				Debug.Log( "FacebookController: 'me' Graph Request failed: result=" + result );
				return;
			}// if
			
			// set the user's values
			_userId = result.id;
			_firstName = result.first_name;
			GameParams.Instance.SetPreference("user_fb_id", _userId);
			// Overwrites user_name with the Facebook first name, whereas mobile init only fills it
			// when it is empty.
			GameParams.Instance.SetPreference("user_name", _firstName);
				
			if (onUserAuthenticated != null)
			{
				onUserAuthenticated();
			}// if
		});
	}// RequestMyData
	
	public void ShowInviteFriends()
	{
		Dictionary<string,string> inviteParams = new Dictionary<string,string>();
		inviteParams.Add("message", "Join my Poker Club and get $11,000,000 Free Poker Chips. Being a member of my Club you also get Free Poker Chips Every Hour! Play with me at Full Stack Poker!");
		inviteParams.Add("title", "Tell Everyone about Full Stack Poker");
		FacebookAndroid.showDialog( "apprequests", inviteParams );
	}
	
	void OnSessionOpenedEvent()
	{
		// An opened session is checked for validity before the profile fetch; an invalid one is
		// reported to the user instead.
		bool isValid = FacebookAndroid.isSessionValid();
		if (isValid)
		{
			RequestMyData();
		}// if
		else if (SFSEvent.onAdminMessage != null)
	    {
	    	SFSEvent.onAdminMessage("Cannot connect to Facebook! Please check your Internet connection and re-start application...");
	    }// if-else
	}// OnSessionOpenedEvent
	
	
	/// <summary>
	/// Subscribed in OnEnable but does nothing.
	/// </summary>
	void OnPreLoginSucceededEvent()
	{
	}// OnPreLoginSucceededEvent
	
	
	void OnLoginFailedEvent( P31Error error )
	{
		if (SFSEvent.onAdminMessage != null)
    	{
    		SFSEvent.onAdminMessage("Facebook login failed:\n" + error.message);
    	}// if
	}
	
	
	void OnReauthorizationSucceededEvent()
	{
		Debug.Log( "reauthorizationSucceededEvent" );
	}// OnReauthorizationSucceededEvent
	
	
	void OnReauthorizationFailedEvent( P31Error error )
	{
		Debug.Log( "reauthorizationFailedEvent: " + error.message );
	}// OnReauthorizationFailedEvent
	
	
	/// <summary>
	/// Only logs the result object; no state changes here.
	/// </summary>
	void OnGraphRequestCompletedEvent( object obj )
	{
		Debug.Log( "graphRequestCompletedEvent: " + obj.ToString() );
	}// OnGraphRequestCompletedEvent
	
	
	void OnFacebookCustomRequestFailed( P31Error error )
	{
		Debug.Log( "facebookCustomRequestFailed failed: " + error.message );
	}// OnFacebookCustomRequestFailed
	
}// class FacebookController
