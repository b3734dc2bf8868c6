using Prime31;
using Xunit;

public class FacebookTests
{
	[Fact]
	public void LoginAuthenticatesTheUser()
	{
		Helper.SignIn();
		bool authenticated = false;
		FacebookController.Instance.onUserAuthenticated += () => authenticated = true;
		// Replaces the account after SignIn, so this Login must switch the user to Zed and store
		// both values as preferences.
		FacebookAndroid.account = new FacebookMeResult { id = "7", first_name = "Zed" };
		FacebookController.Instance.Login();
		Assert.True(authenticated);
		Assert.Equal("7", FacebookController.Instance.UserId);
		Assert.Equal("Zed", FacebookController.Instance.FirstName);
		Assert.Equal("7", GameParams.Instance.GetPreference("user_fb_id"));
		Assert.Equal("Zed", GameParams.Instance.GetPreference("user_name"));
	}// LoginAuthenticatesTheUser
	
	[Fact]
	public void FailedLoginAndDataRequestAreReported()
	{
		Helper.SignIn();
		FacebookController.Instance.Logout();
		// With the session ended and no account, the login fails and the data request then finds
		// no open session. Each failure gives one message, in order.
		FacebookAndroid.account = null;
		FacebookController.Instance.Login();
		FacebookController.Instance.RequestMyData();
		Assert.Equal(new[] { "Facebook login failed:\nno account can sign in", "Request for user's data is failed!\nno open session" }, Helper.Messages);
	}// FailedLoginAndDataRequestAreReported
	
	[Fact]
	public void LogoutEndsTheSessionToken()
	{
		Helper.SignIn();
		Assert.Equal("token", FacebookController.Instance.GetAccessToken());
		FacebookController.Instance.Logout();
		Assert.Equal(string.Empty, FacebookController.Instance.GetAccessToken());
	}// LogoutEndsTheSessionToken
	
	[Fact]
	public void InviteFriendsShowsTheRequestsDialog()
	{
		// No SignIn here; the dialog is checked only through the console text that Helper.Output
		// captures.
		string output = Helper.Output(() => FacebookController.Instance.ShowInviteFriends());
		Assert.Contains("Facebook dialog apprequests", output);
		Assert.Contains("[title, Tell Everyone", output);
	}// InviteFriendsShowsTheRequestsDialog
}// class FacebookTests
