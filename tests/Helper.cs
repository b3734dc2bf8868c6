using System;
using System.Collections.Generic;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Messages, the console and the singletons are shared static state, which is why tests run one at
/// a time.
/// </summary>
public static class Helper
{
	/// <summary>
	/// Started once, on first use of Helper, and shared by every test.
	/// </summary>
	public static readonly string Url = BackendServer.Start(Path.Combine(AppContext.BaseDirectory, "Backend"));
	public static readonly List<string> Messages = new List<string>();
	
	// a new level, the backend stand-in, the admin messages caught and user 42 signed in to Facebook
	public static void SignIn()
	{
		Application.LoadLevel("Test");
		Application.platform = RuntimePlatform.Android;
		Input.pressed.Clear();
		BillingService.SetCanMakePayments(false);
		BackendController.BACKEND_SEVICE_URL = Url;
		BackendController.PING_URL = Url;
		Messages.Clear();
		// Assigned, not added, so each sign-in drops the previous test's handler.
		SFSEvent.onAdminMessage = Messages.Add;
		FacebookAndroid.account = new FacebookMeResult { id = "42", first_name = "Ann" };
		FacebookAndroid.accountToken = "token";
		FacebookController.Instance.Login();
	}// SignIn
	
	// the FreeChips scene as the start builds it, after its first frame
	public static FreeChipsScene Scene()
	{
		SignIn();
		FreeChipsScene scene = Program.BuildScene();
		// One 0.02 s frame lets the scene start before tests inspect it.
		Engine.RunFrame(0.02f);
		return scene;
	}// Scene
	
	public static T Panel<T>(BasicScene scene) where T : MonoBehaviour
	{
		// Panels are siblings under the scene's parent; the first with T wins, and null comes back
		// if there is none.
		foreach (Transform child in scene.transform.parent)
		{
			T panel = child.gameObject.GetComponent<T>();
			if (panel != null)
				return panel;
		}// foreach
		return null;
	}// Panel
	
	public static float Z(MonoBehaviour panel)
	{
		return panel.transform.localPosition.z;
	}// Z
	
	public static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}// try-finally
		return output.ToString();
	}// Output
}// class Helper
