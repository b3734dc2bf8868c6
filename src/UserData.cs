using System.Xml;
using SmartFoxClientAPI.Util;

public class UserData
{
	public string Id;
	public string Name;
	
	public UserData(XmlNode node)
	{
		Id = XmlUtil.GetString(node, "./id");
		Name = XmlUtil.GetString(node, "./name");
	}// UserData
}// class UserData
