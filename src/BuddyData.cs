public class BuddyData
{
	public UserData User;
	public bool IsOnline;
	public int ServerId;
	
	public BuddyData(UserData user)
	{
		User = user;
	}// BuddyData
}// class BuddyData
