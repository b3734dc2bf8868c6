using System.Collections.Generic;
using System.Xml;

public class FriendsList
{
	public static readonly FriendsList Instance = new FriendsList();
	
	public List<UserData> allFriends = new List<UserData>();
	public List<UserData> suggestedFriends = new List<UserData>();
	
	public void DeserializeXML(XmlNode node)
	{
		List<UserData> friends = node.Name == "allFriends" ? allFriends : suggestedFriends;
		friends.Clear();
		foreach (XmlNode child in node.ChildNodes)
		{
			UserData user = new UserData(child);
			friends.Add(user);
			UserList.Instance.Users[user.Id] = user;
		}// foreach
	}// DeserializeXML
}// class FriendsList
