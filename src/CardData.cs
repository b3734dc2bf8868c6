using System;
using System.Collections;

public class CardData
{
	public string Rank;
	public string Suit;
	
	public CardData(Hashtable data)
	{
		Rank = Convert.ToString(data["rank"]);
		Suit = Convert.ToString(data["suit"]);
	}// CardData
}// class CardData
