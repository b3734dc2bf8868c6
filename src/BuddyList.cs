using System.Collections.Generic;
using System.Xml;

public class BuddyList
{
	public static readonly BuddyList Instance = new BuddyList();
	
	public List<BuddyData> onlineBuddies = new List<BuddyData>();
	
	public void DeserializeXML(XmlNode node)
	{
		onlineBuddies.Clear();
		foreach (XmlNode child in node.ChildNodes)
		{
			BuddyData buddy = new BuddyData(new UserData(child));
			buddy.IsOnline = true;
			onlineBuddies.Add(buddy);
		}// foreach
	}// DeserializeXML
	
	public void AddBuddy(BuddyData buddy)
	{
		onlineBuddies.Add(buddy);
	}// AddBuddy
	
	public void RemoveBuddy(string id)
	{
		onlineBuddies.RemoveAll(buddy => buddy.User.Id == id);
	}// RemoveBuddy
}// class BuddyList
