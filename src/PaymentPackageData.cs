using System.Xml;
using SmartFoxClientAPI.Util;

public class PaymentPackageData
{
	public string Id;
	public double Chips;
	public double Price;
	
	public PaymentPackageData(XmlNode node)
	{
		Id = XmlUtil.GetString(node, "./id");
		Chips = XmlConvert.ToDouble(XmlUtil.GetString(node, "./chips"));
		Price = XmlConvert.ToDouble(XmlUtil.GetString(node, "./price"));
	}// PaymentPackageData
}// class PaymentPackageData
