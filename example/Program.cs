// The start: it does the engine's part and that of the start scene, which is not written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Prime31;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		BackendController.BACKEND_SEVICE_URL = BackendServer.Start(Path.Combine(AppContext.BaseDirectory, "Backend"));
		FacebookAndroid.account = new FacebookMeResult { id = args.Length > 0 ? args[0] : "1001", first_name = args.Length > 1 ? args[1] : "Player" };
		FacebookAndroid.accountToken = "local-token";
		GameParams.Instance.NavigationPath.Add("Lobby");
		
		FreeChipsScene scene = null;
		BackendController.Instance.onGetInitResponse += () => scene = BuildScene();
		FacebookController.Instance.onUserAuthenticated += BackendController.Instance.SendInitRequest;
		FacebookController.Instance.Login();
		RunUntil(() => scene != null);
		if (scene == null)
			return;
		
		Transform root = scene.transform.parent;
		string line = string.Empty;
		do
		{
			if (line.Length > 0)
				scene.gameObject.SendMessage(line.Trim());
			for (int i = 0; i < 10; i++)
				Engine.RunFrame(0.1f);
			List<string> names = new List<string>();
			foreach (Transform child in root)
				names.Add(child.gameObject.name);
			Console.WriteLine("UI Root: " + string.Join(", ", names));
		} while ((line = Console.ReadLine()) != null);
	}// Main
	
	// the FreeChips scene as a loaded scene has it: its object under a UI root, with its widgets and panel prefabs set
	public static FreeChipsScene BuildScene()
	{
		GameObject root = new GameObject("UI Root");
		FreeChipsScene scene = Add<FreeChipsScene>("FreeChips", root, false);
		GameObject go = scene.gameObject;
		scene.fadePanel = Add<FadePanel>("FadePanel", null, false);
		scene.jackpotPanel = Add<JackpotPanel>("JackpotPanel", null, false);
		scene.lotteryPanel = Add<LotteryPanel>("LotteryPanel", null, false);
		scene.ticketPanel = Add<ScratchTicketPanel>("ScratchTicketPanel", null, false);
		scene.adminMsgPanel = Add<AdminMessagePanel>("AdminMessagePanel", null, false);
		scene.newBonusCardPanel = Add<NewBonusCardPanel>("NewBonusCardPanel", null, false);
		scene.buyChipsPanel = Add<BuyChipsPanel>("BuyChipsPanel", null, false);
		scene.bonusCardsPanel = Add<BonusCardPanel>("BonusCardPanel", null, false);
		scene.facebookConnectPanel = Add<FacebookConnectPanel>("FacebookConnectPanel", null, false);
		scene.lowBalancePanel = Add<LowBalanceAlertPanel>("LowBalanceAlertPanel", null, false);
		scene.promotionPanel = Add<PromotionPanel>("PromotionPanel", null, false);
		scene.bgTexture = Add<UITexture>("Background", go, true);
		scene.bonusCardsTex = Add<UITexture>("BonusCards", go, true);
		scene.backgroundPanel = Add<UIPanel>("BackgroundPanel", go, false);
		go.SetActive(true);
		return scene;
	}// BuildScene
	
	private static T Add<T>(string name, GameObject parent, bool active) where T : MonoBehaviour, new()
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}// Add
	
	// runs frames until done, while the backend answers; about two seconds at most
	public static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 200 && !done(); i++)
		{
			Engine.RunFrame(0.02f);
			Thread.Sleep(10);
		}// for
	}// RunUntil
}// class Program
