using System;
using System.Collections;

public class JackpotWinnerData
{
	public string Name;
	public double Amount;
	
	public JackpotWinnerData(Hashtable data)
	{
		Name = Convert.ToString(data["name"]);
		Amount = Convert.ToDouble(data["amount"]);
	}// JackpotWinnerData
}// class JackpotWinnerData
