using System.Xml;
using SmartFoxClientAPI.Util;

public class DailyBonusData
{
	public double Prize;
	
	public DailyBonusData(XmlNode node)
	{
		Prize = XmlConvert.ToDouble(XmlUtil.GetString(node, "./prize"));
	}// DailyBonusData
}// class DailyBonusData
