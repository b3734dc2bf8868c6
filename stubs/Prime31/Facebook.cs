// Stand-in for the Prime31 Facebook and Etcetera plugins (a sign-in service and device dialogs, not rebuilt):
// the account that signs in is the one the start or a test sets; with none, the login fails.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public enum FacebookSessionLoginBehavior { SSO_ONLY }
	
	public class FacebookMeResult
	{
		public string id;
		public string first_name;
	}// class FacebookMeResult
	
	public class P31Error
	{
		public string message;
	}// class P31Error
	
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}// class MonoBehaviourGUI
	
	public static class FacebookManager
	{
		public static Action sessionOpenedEvent;
		public static Action<P31Error> loginFailedEvent;
		public static Action preLoginSucceededEvent;
		public static Action<P31Error> reauthorizationFailedEvent;
		public static Action reauthorizationSucceededEvent;
		public static Action<object> graphRequestCompletedEvent;
		public static Action<P31Error> graphRequestFailedEvent;
	}// class FacebookManager
	
	public static class FacebookAndroid
	{
		public static FacebookMeResult account;
		public static string accountToken;
		private static string _accessToken = string.Empty;
		
		public static void setSessionLoginBehavior(FacebookSessionLoginBehavior loginBehavior)
		{
		}// setSessionLoginBehavior
		
		public static void init(bool printDebug)
		{
		}// init
		
		public static string getAccessToken()
		{
			return _accessToken;
		}// getAccessToken
		
		public static bool isSessionValid()
		{
			return _accessToken.Length > 0;
		}// isSessionValid
		
		public static void loginWithReadPermissions(string[] permissions)
		{
			if (account == null)
			{
				if (FacebookManager.loginFailedEvent != null)
					FacebookManager.loginFailedEvent(new P31Error { message = "no account can sign in" });
				return;
			}// if
			_accessToken = accountToken ?? string.Empty;
			if (FacebookManager.sessionOpenedEvent != null)
				FacebookManager.sessionOpenedEvent();
		}// loginWithReadPermissions
		
		public static void logout()
		{
			_accessToken = string.Empty;
		}// logout
		
		public static void showDialog(string dialogType, Dictionary<string, string> options)
		{
			Debug.Log("Facebook dialog " + dialogType + ": " + string.Join(", ", options));
		}// showDialog
	}// class FacebookAndroid
	
	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();
		
		public void getMe(Action<string, FacebookMeResult> completionHandler)
		{
			if (FacebookAndroid.isSessionValid())
				completionHandler(null, FacebookAndroid.account);
			else
				completionHandler("no open session", null);
		}// getMe
	}// class Facebook
}

public static class EtceteraAndroid
{
	public static void hideProgressDialog()
	{
	}// hideProgressDialog
}// class EtceteraAndroid
