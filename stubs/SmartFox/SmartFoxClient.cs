// Stand-in for the SmartFox client API (its game server is not rebuilt): the connection's state, the client's events and its XML helper.
using System;
using System.Collections;
using System.Xml;
using UnityEngine;

public static class SFSEvent
{
	public static Action<string> onAdminMessage;
	public static Action onConnectionLost;
	public static Action<Hashtable> onExtensionResponse;
}// class SFSEvent

namespace SmartFoxClientAPI
{
	public class SmartFoxClient
	{
		public bool IsConnected { get; private set; }
		
		public void Connect(string ip, int port)
		{
			Debug.Log("SmartFox: connected to " + ip + ":" + port);
			IsConnected = true;
		}// Connect
		
		public void Disconnect()
		{
			if (!IsConnected)
				return;
			IsConnected = false;
			if (SFSEvent.onConnectionLost != null)
				SFSEvent.onConnectionLost();
		}// Disconnect
	}// class SmartFoxClient
}

namespace SmartFoxClientAPI.Util
{
	public static class XmlUtil
	{
		public static XmlNode GetSingleNode(XmlNode node, string path)
		{
			return node.SelectSingleNode(path);
		}// GetSingleNode
		
		public static string GetString(XmlNode node, string path)
		{
			XmlNode found = node.SelectSingleNode(path);
			return found == null ? string.Empty : found.InnerText;
		}// GetString
	}// class XmlUtil
}
