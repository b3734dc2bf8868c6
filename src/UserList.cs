using System.Collections.Generic;

public class UserList
{
	public static readonly UserList Instance = new UserList();
	
	public Dictionary<string, UserData> Users = new Dictionary<string, UserData>();
	
	public UserData GetUserData(string id)
	{
		UserData user;
		Users.TryGetValue(id, out user);
		return user;
	}// GetUserData
}// class UserList
