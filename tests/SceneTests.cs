/*
 * Builds the FreeChips scene through Helper.Scene and checks which panel appears, and at what z
 * position, after a click, a server event or an admin message. Clicks are sent with SendMessage to
 * the scene's object. Extension responses go through Raise into SFSEvent.onExtensionResponse, and
 * admin messages go straight to SFSEvent.onAdminMessage. Engine.RunFrame advances one frame by the
 * given seconds, which drives the fade, the Escape key and the jackpot delay. The z values order
 * the panels; for example, the fade sits at -390, in front of the admin message at -380.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class SceneTests
{
	/// <summary>
	/// Takes keys and values in turns, so ("_cmd", "lottery") becomes data["_cmd"] = "lottery". An
	/// odd count makes fields[i + 1] read past the array and throw.
	/// </summary>
	private static void Raise(params object[] fields)
	{
		Hashtable data = new Hashtable();
		for (int i = 0; i < fields.Length; i += 2)
			data[fields[i]] = fields[i + 1];
		SFSEvent.onExtensionResponse(data);
	}// Raise
	
	[Fact]
	public void OpeningFreeChipsFadesInAndLoadsItsTextures()
	{
		FreeChipsScene scene = Helper.Scene();
		FadePanel fade = Helper.Panel<FadePanel>(scene);
		Assert.Equal(-390f, Helper.Z(fade));
		// After the first 0.02 s frame the fade has barely started, so alpha is still near 1.
		// After 0.5 s more it must be fully clear.
		Assert.InRange(fade.Alpha, 0.9f, 1f);
		Engine.RunFrame(0.5f);
		Assert.Equal(0f, fade.Alpha);
		Assert.NotNull(scene.bgTexture.material.mainTexture);
		Assert.NotNull(scene.bonusCardsTex.material.mainTexture);
		Assert.Equal("FreeChips", GameParams.Instance.CurrentSceneName);
		Assert.True(scene.backgroundPanel.gameObject.activeSelf);
	}// OpeningFreeChipsFadesInAndLoadsItsTextures
	
	[Fact]
	public void BonusCardsButtonShowsTheBonusCardPanel()
	{
		FreeChipsScene scene = Helper.Scene();
		scene.gameObject.SendMessage("OnClickBonusCards");
		Assert.Equal(-360f, Helper.Z(Helper.Panel<BonusCardPanel>(scene)));
	}// BonusCardsButtonShowsTheBonusCardPanel
	
	[Fact]
	public void ClaimShowsTheScratchTicketOnlyWithADailyBonus()
	{
		FreeChipsScene scene = Helper.Scene();
		// Without a daily bonus the claim opens no ticket. Init then fills the bonus, whose prize
		// of 5000 the ticket must show.
		GameParams.Instance.DailyBonus = null;
		scene.gameObject.SendMessage("OnClickClaim");
		Assert.Null(Helper.Panel<ScratchTicketPanel>(scene));
		BackendController.Instance.SendInitRequest();
		Program.RunUntil(() => GameParams.Instance.DailyBonus != null);
		scene.gameObject.SendMessage("OnClickClaim");
		ScratchTicketPanel ticket = Helper.Panel<ScratchTicketPanel>(scene);
		Assert.Equal(5000, ticket.Prize);
		Assert.Equal(-350f, Helper.Z(ticket));
	}// ClaimShowsTheScratchTicketOnlyWithADailyBonus
	
	[Fact]
	public void EscapeOnAndroidGoesBackOneSceneAlongTheNavigationPath()
	{
		Helper.Scene();
		GameParams.Instance.NavigationPath.Clear();
		GameParams.Instance.NavigationPath.AddRange(new[] { "Lobby", "Table" });
		Input.pressed.Add(KeyCode.Escape);
		// On the editor platform Escape must leave the navigation path untouched.
		Application.platform = RuntimePlatform.OSXEditor;
		Engine.RunFrame(0.02f);
		Assert.Equal(2, GameParams.Instance.NavigationPath.Count);
		Input.pressed.Clear();
		// Runs one frame with no key down before Escape is pressed again on Android.
		Engine.RunFrame(0.02f);
		Application.platform = RuntimePlatform.Android;
		Input.pressed.Add(KeyCode.Escape);
		Engine.RunFrame(0.02f);
		// Escape goes back to the last entry of the path, so Table is loaded.
		Assert.Equal("Table", Application.loadedLevelName);
		// the key still held in the next scene's frames goes back no further
		Program.BuildScene();
		Engine.RunFrame(0.02f);
		// Table is taken off the path, and the frame of the new scene, with Escape still held,
		// removes nothing more, leaving only Lobby.
		Assert.Equal(new[] { "Lobby" }, GameParams.Instance.NavigationPath);
	}// EscapeOnAndroidGoesBackOneSceneAlongTheNavigationPath
	
	[Fact]
	public void JackpotWinnerShowsTenSecondsAfterTheLastWin()
	{
		FreeChipsScene scene = Helper.Scene();
		Raise("_cmd", "jackpotWon", "name", "Ann", "amount", 1000);
		// The second win comes 9 s after the first.
		Engine.RunFrame(9f);
		Raise("_cmd", "jackpotWon", "name", "Bob", "amount", 2000);
		// Only 9 s have passed since Bob's win, so no panel is shown yet.
		Engine.RunFrame(9f);
		Assert.Null(Helper.Panel<JackpotPanel>(scene));
		// Now 10.5 s have passed since the last win, so the panel shows Bob, the later winner, and
		// the stored jackpot is cleared.
		Engine.RunFrame(1.5f);
		JackpotPanel panel = Helper.Panel<JackpotPanel>(scene);
		Assert.Equal("Bob", panel.Data.Name);
		Assert.Equal(-340f, Helper.Z(panel));
		Assert.Null(GameParams.Instance.LastJackpot);
	}// JackpotWinnerShowsTenSecondsAfterTheLastWin
	
	[Fact]
	public void LotteryShowsTheLotteryPanel()
	{
		FreeChipsScene scene = Helper.Scene();
		Raise("_cmd", "lottery", "number", "17", "prize", 500);
		LotteryPanel panel = Helper.Panel<LotteryPanel>(scene);
		Assert.Equal("17", panel.Data.Number);
		Assert.Equal(-330f, Helper.Z(panel));
	}// LotteryShowsTheLotteryPanel
	
	[Fact]
	public void NewBonusCardShowsTheCardWhenAwardedElseTheBonusCards()
	{
		FreeChipsScene scene = Helper.Scene();
		// An unawarded card opens the bonus cards panel instead. An awarded one opens the new card
		// panel at the same z of -360.
		Raise("_cmd", "newBonusCard", "rank", "A", "suit", "s", "awarded", false);
		Assert.Null(Helper.Panel<NewBonusCardPanel>(scene));
		Assert.Equal(-360f, Helper.Z(Helper.Panel<BonusCardPanel>(scene)));
		Raise("_cmd", "newBonusCard", "rank", "A", "suit", "s", "awarded", true);
		NewBonusCardPanel panel = Helper.Panel<NewBonusCardPanel>(scene);
		Assert.Equal("A", panel.Data.Rank);
		Assert.Equal(-360f, Helper.Z(panel));
	}// NewBonusCardShowsTheCardWhenAwardedElseTheBonusCards
	
	[Fact]
	public void CashOutTellsTheReward()
	{
		FreeChipsScene scene = Helper.Scene();
		Raise("_cmd", "cashOut", "reward", 1500);
		// The reward of 1500 is shown with a thousands separator as $1,500.
		Assert.Equal("Your reward is $1,500 for bonus cards hand!", Helper.Panel<AdminMessagePanel>(scene).Message);
	}// CashOutTellsTheReward
	
	[Fact]
	public void AdminMessageShowsTheMessagePanel()
	{
		FreeChipsScene scene = Helper.Scene();
		SFSEvent.onAdminMessage("Tournament at nine");
		AdminMessagePanel panel = Helper.Panel<AdminMessagePanel>(scene);
		Assert.Equal("Tournament at nine", panel.Message);
		Assert.Equal(-380f, Helper.Z(panel));
	}// AdminMessageShowsTheMessagePanel
	
	[Fact]
	public void RestartingDisconnectsAndTheLostConnectionIsShown()
	{
		Helper.SignIn();
		// Reading Instance creates the controller before its connection is dropped.
		_ = SFSController.Instance;
		SmartFox.Connection.Disconnect();
		// Zeroed so that the check after init proves that init connected to server 1.
		GameParams.Instance.CurrentServerId = 0;
		FreeChipsScene scene = Helper.Scene();
		BackendController.Instance.SendInitRequest();
		Program.RunUntil(() => SmartFox.Connection.IsConnected);
		Assert.Equal(1, GameParams.Instance.CurrentServerId);
		// A message starting with Restarting disconnects and shows the panel as lost connection,
		// at -385 instead of the usual -380.
		SFSEvent.onAdminMessage("Restarting... in five minutes");
		Assert.False(SmartFox.Connection.IsConnected);
		AdminMessagePanel panel = Helper.Panel<AdminMessagePanel>(scene);
		Assert.True(panel.IsConnectionLost);
		Assert.Equal(-385f, Helper.Z(panel));
	}// RestartingDisconnectsAndTheLostConnectionIsShown
	
	[Fact]
	public void BuyChipsOpensOnlyWhenPaymentsCanBeMade()
	{
		FreeChipsScene scene = Helper.Scene();
		// SignIn turned payments off, so the first try must show the refusal and no buy panel.
		scene.gameObject.SendMessage("OnShowBuyChips");
		Assert.StartsWith("You cannot make payments!", Helper.Panel<AdminMessagePanel>(scene).Message);
		Assert.Null(Helper.Panel<BuyChipsPanel>(scene));
		BillingService.SetCanMakePayments(true);
		scene.gameObject.SendMessage("OnShowBuyChips");
		Assert.Equal(-370f, Helper.Z(Helper.Panel<BuyChipsPanel>(scene)));
	}// BuyChipsOpensOnlyWhenPaymentsCanBeMade
	
	[Fact]
	public void LowBalanceAlertBuyButtonOpensBuyChips()
	{
		FreeChipsScene scene = Helper.Scene();
		BillingService.SetCanMakePayments(true);
		scene.gameObject.SendMessage("ShowLowBalancePanel");
		LowBalanceAlertPanel alert = Helper.Panel<LowBalanceAlertPanel>(scene);
		// The alert sits at -329, just behind the lottery panel at -330.
		Assert.Equal(-329f, Helper.Z(alert));
		alert.gameObject.SendMessage("OnClickBuyChips");
		Assert.NotNull(Helper.Panel<BuyChipsPanel>(scene));
	}// LowBalanceAlertBuyButtonOpensBuyChips
	
	[Fact]
	public void FacebookConnectPanelShowsTheMessage()
	{
		FreeChipsScene scene = Helper.Scene();
		scene.gameObject.SendMessage("ShowFBConnectPanel", "Connect for more chips");
		FacebookConnectPanel panel = Helper.Panel<FacebookConnectPanel>(scene);
		Assert.Equal("Connect for more chips", panel.Message);
		Assert.Equal(-375f, Helper.Z(panel));
	}// FacebookConnectPanelShowsTheMessage
	
	[Fact]
	public void InitWithAPromoHostShowsThePromotion()
	{
		FreeChipsScene scene = Helper.Scene();
		BackendController.Instance.SendInitRequest();
		Program.RunUntil(() => Helper.Panel<PromotionPanel>(scene) != null);
		// The promotion panel opens only once the init answer with a promo host has been handled.
		Assert.Equal(-290f, Helper.Z(Helper.Panel<PromotionPanel>(scene)));
	}// InitWithAPromoHostShowsThePromotion
}// class SceneTests
