using System.Collections.Generic;
using System.Xml;

public class LeaderboardList
{
	public static readonly LeaderboardList Instance = new LeaderboardList();
	
	public List<UserData>[] TopPlayers = new List<UserData>[3];
	
	public void DeserializeTopPlayers(XmlNode node, int index)
	{
		List<UserData> players = new List<UserData>();
		foreach (XmlNode child in node.ChildNodes)
		{
			players.Add(new UserData(child));
		}// foreach
		TopPlayers[index] = players;
	}// DeserializeTopPlayers
}// class LeaderboardList
