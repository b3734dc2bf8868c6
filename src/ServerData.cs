using System.Xml;
using SmartFoxClientAPI.Util;

public class ServerData
{
	public int Id;
	public string Ip;
	public int Port;
	
	public ServerData(XmlNode node)
	{
		Id = XmlConvert.ToInt32(XmlUtil.GetString(node, "./id"));
		Ip = XmlUtil.GetString(node, "./ip");
		Port = XmlConvert.ToInt32(XmlUtil.GetString(node, "./port"));
	}// ServerData
}// class ServerData
