using System;
using System.Collections;

public class LotteryData
{
	public string Number;
	public double Prize;
	
	public LotteryData(Hashtable data)
	{
		Number = Convert.ToString(data["number"]);
		Prize = Convert.ToDouble(data["prize"]);
	}// LotteryData
}// class LotteryData
