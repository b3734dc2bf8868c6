using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BackendTests
{
	/// <summary>
	/// Subscribes before sending, so an answer handled inside the first RunUntil pass cannot be
	/// missed, then waits until the init handler has run.
	/// </summary>
	private static void Init()
	{
		bool answered = false;
		BackendController.Instance.onGetInitResponse += () => answered = true;
		BackendController.Instance.SendInitRequest();
		Program.RunUntil(() => answered);
	}// Init
	
	[Fact]
	public void FailedPingAsksToCheckTheConnection()
	{
		Helper.SignIn();
		// Port 1 on the local host is used so that the ping reaches no server and has to fail.
		BackendController.PING_URL = "http://127.0.0.1:1/";
		BackendController.Instance.IsConnectionOk();
		Program.RunUntil(() => Helper.Messages.Count > 0);
		// Single also proves that the failed ping produced exactly one message.
		Assert.EndsWith("\nPlease, check your Internet connection and re-start application!", Helper.Messages.Single());
	}// FailedPingAsksToCheckTheConnection
	
	[Fact]
	public void InitFillsTheGameData()
	{
		Helper.SignIn();
		// Emptied first so the last assertion shows that init itself wrote the promo host.
		PromotionController.Instance.PromoHost = string.Empty;
		Init();
		GameParams game = GameParams.Instance;
		Assert.Equal("42", game.UserId);
		Assert.Equal("Player 42", game.UserName);
		Assert.Equal("dc859d683afe1f238aa0ef648293d58e", game.UserHash);
		Assert.Equal("local-key", game.GooglePlayPublicKey);
		Assert.Equal(9339, game.GameServers.Single().Port);
		Assert.Equal(2, game.BuddyServers.Single().Id);
		Assert.Equal(5000, game.DailyBonus.Prize);
		Assert.Equal(0.99, game.PaymentPackages.Single().Price);
		// The friends come back in the order the backend data lists them, Ann before Bob.
		Assert.Equal(new[] { "Ann", "Bob" }, FriendsList.Instance.allFriends.Select(user => user.Name));
		Assert.Equal("Cid", FriendsList.Instance.suggestedFriends.Single().Name);
		Assert.Equal("11", BuddyList.Instance.onlineBuddies.Single().User.Id);
		Assert.Equal("127.0.0.1", PromotionController.Instance.PromoHost);
	}// InitFillsTheGameData
	
	[Fact]
	public void MobileInitFillsTheGameDataAndKeepsTheUserName()
	{
		Helper.SignIn();
		// Clears the stored name so that the later check proves mobile init stored the name it was
		// given.
		GameParams.Instance.SetPreference("user_name", string.Empty);
		bool answered = false;
		BackendController.Instance.onGetMobileInitResponse += () => answered = true;
		BackendController.Instance.SendMobileInitRequest("Bob Smith");
		Program.RunUntil(() => answered);
		Assert.Equal("2001", GameParams.Instance.UserId);
		Assert.Equal("Bob Smith", GameParams.Instance.UserName);
		Assert.Equal("Bob Smith", GameParams.Instance.GetPreference("user_name"));
		Assert.Equal(2000, GameParams.Instance.DailyBonus.Prize);
	}// MobileInitFillsTheGameDataAndKeepsTheUserName
	
	[Fact]
	public void MobileInitRefusesAnotherDevice()
	{
		Helper.SignIn();
		string deviceId = GameParams.Instance.GetPreference("device_id");
		BackendController.Instance.SendMobileInitRequest("Eve");
		// The device id changes after sending but before the answer is handled, so the answer
		// meets a different device.
		GameParams.Instance.SetPreference("device_id", "another-device");
		Program.RunUntil(() => Helper.Messages.Count > 0);
		// Restored before the assertion, so a failing assert does not leave later tests on the
		// wrong device.
		GameParams.Instance.SetPreference("device_id", deviceId);
		Assert.Equal(new[] { "Incorrect Device ID!" }, Helper.Messages);
	}// MobileInitRefusesAnotherDevice
	
	[Fact]
	public void WhatIsNotToBeSentOrAnsweredChangesNothing()
	{
		Helper.SignIn();
		bool answered = false;
		BackendController.Instance.onGetMobileInitResponse += () => answered = true;
		// Each call from here on either must not be sent or must not change state: an empty name,
		// an editor platform, an emptied buddy list, no Facebook id.
		BackendController.Instance.SendMobileInitRequest(string.Empty);
		BackendController.Instance.IsConnectionOk();
		BuddyList.Instance.onlineBuddies.Clear();
		Application.platform = RuntimePlatform.OSXEditor;
		BackendController.Instance.SendBuddyListRequest();
		LeaderboardList.Instance.TopPlayers[0] = null;
		GameParams.Instance.SetPreference("user_fb_id", string.Empty);
		BackendController.Instance.SendLeaderboardFriendsTopRequest();
		// The condition never holds, so RunUntil runs as long as it allows, which gives any stray
		// answer time to arrive.
		Program.RunUntil(() => false);
		Assert.False(answered);
		Assert.Empty(Helper.Messages);
		Assert.Empty(BuddyList.Instance.onlineBuddies);
		Assert.Null(LeaderboardList.Instance.TopPlayers[0]);
	}// WhatIsNotToBeSentOrAnsweredChangesNothing
	
	[Fact]
	public void BuddyListIsRefreshed()
	{
		Helper.SignIn();
		BuddyList.Instance.onlineBuddies.Clear();
		BackendController.Instance.SendBuddyListRequest();
		Program.RunUntil(() => BuddyList.Instance.onlineBuddies.Count > 0);
		Assert.Equal("Bob", BuddyList.Instance.onlineBuddies.Single().User.Name);
	}// BuddyListIsRefreshed
	
	[Fact]
	public void AddingAndDeletingABuddy()
	{
		Helper.SignIn();
		Init();
		// The added buddy must take over this server id, as the assertion after the add shows.
		GameParams.Instance.CurrentServerId = 5;
		List<int> results = new List<int>();
		BackendController.Instance.onModifyBuddyResponse += results.Add;
		BackendController.Instance.SendMoifyBuddyRequest("13", "add");
		Program.RunUntil(() => results.Count == 1);
		BuddyData buddy = BuddyList.Instance.onlineBuddies.Last();
		Assert.Equal("Cid", buddy.User.Name);
		Assert.True(buddy.IsOnline);
		Assert.Equal(5, buddy.ServerId);
		BackendController.Instance.SendMoifyBuddyRequest("13", "delete");
		Program.RunUntil(() => results.Count == 2);
		Assert.DoesNotContain(BuddyList.Instance.onlineBuddies, b => b.User.Id == "13");
		// Both the add and the delete answer 1.
		Assert.Equal(new[] { 1, 1 }, results);
	}// AddingAndDeletingABuddy
	
	[Fact]
	public void PaymentsAreVerifiedForTheFacebookUserOrTheDevice()
	{
		Helper.SignIn();
		List<string> results = new List<string>();
		BackendController.Instance.onVerifyPaymentResponse += results.Add;
		// The first pass keeps the Facebook id from SignIn. The second empties it, so the payments
		// must go to the device routes instead.
		foreach (string route in new[] { "Payments/", "MobilePayments/" })
		{
			if (route == "MobilePayments/")
				GameParams.Instance.SetPreference("user_fb_id", string.Empty);
			// Cleared on each pass, so the count of 2 counts only this pass's two answers.
			results.Clear();
			string log = Helper.Output(() =>
			{
				BackendController.Instance.SendVerifyPaymentRequest("order-1", "1", "{}", "signature");
				BackendController.Instance.SendVerifyAmazonPaymentRequest("amazon-1", "receipt-1", "1");
				Program.RunUntil(() => results.Count == 2);
			});
			// Helper.Output returns what was written to the console while the action ran, and that
			// text must show the route each request used.
			Assert.Contains("POST /verifyAndroid" + route, log);
			Assert.Contains("POST /verifyAmazon" + route, log);
			Assert.Equal(new[] { "0", "0" }, results);
		}// foreach
	}// PaymentsAreVerifiedForTheFacebookUserOrTheDevice
	
	[Fact]
	public void LeaderboardsKeepTheTopPlayers()
	{
		Helper.SignIn();
		// Slot 2 takes the country top and slot 0 the friends top, as the assertions below show.
		LeaderboardList.Instance.TopPlayers[0] = LeaderboardList.Instance.TopPlayers[2] = null;
		BackendController.Instance.SendLeaderboardCountryTopRequest("us");
		BackendController.Instance.SendLeaderboardFriendsTopRequest();
		Program.RunUntil(() => LeaderboardList.Instance.TopPlayers[0] != null && LeaderboardList.Instance.TopPlayers[2] != null);
		Assert.Equal("Top of us", LeaderboardList.Instance.TopPlayers[2].Single().Name);
		// The friends top keeps its order: 12 before 42.
		Assert.Equal(new[] { "12", "42" }, LeaderboardList.Instance.TopPlayers[0].Select(user => user.Id));
	}// LeaderboardsKeepTheTopPlayers
	
	[Fact]
	public void FacebookMobileMergeAnswersTheUserData()
	{
		Helper.SignIn();
		string result = null;
		BackendController.Instance.onFBMobileMergeResponse += answer => result = answer;
		BackendController.Instance.SendFBMobileMergeRequest();
		Program.RunUntil(() => result != null);
		Assert.Equal("42", result);
	}// FacebookMobileMergeAnswersTheUserData
	
	[Fact]
	public void FailedAndMalformedAnswersAreReported()
	{
		Helper.SignIn();
		// The missing folder gives a 404 answer.
		BackendController.BACKEND_SEVICE_URL = Helper.Url + "missing/";
		BackendController.Instance.SendInitRequest();
		string folder = Directory.CreateTempSubdirectory().FullName;
		// An unclosed root element, so the second init answer cannot be parsed and is reported
		// with an "Error: " prefix.
		File.WriteAllText(Path.Combine(folder, "init.xml"), "<response>");
		BackendController.BACKEND_SEVICE_URL = BackendServer.Start(folder);
		BackendController.Instance.SendInitRequest();
		// Both the failed answer and the malformed answer must be reported before the checks.
		Program.RunUntil(() => Helper.Messages.Count == 2);
		Assert.Contains("Data request is failed!\n404 Not Found", Helper.Messages);
		Assert.Contains(Helper.Messages, message => message.StartsWith("Error: "));
	}// FailedAndMalformedAnswersAreReported
}// class BackendTests
