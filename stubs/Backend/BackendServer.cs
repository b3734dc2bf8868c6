// Stand-in for the game's HTTP backend (a game server, not rebuilt): on 127.0.0.1 it answers each request with the sample
// file of its route, the first path segment, each {name} in it replaced by the request's value of that name; 404 without one.
// The root answers empty, for the ping.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public static class BackendServer
{
	public static string Start(string folder)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		Task.Run(async () =>
		{
			while (true)
				Answer(await listener.GetContextAsync(), folder);
		});
		return url;
	}// Start
	
	private static void Answer(HttpListenerContext context, string folder)
	{
		HttpListenerRequest request = context.Request;
		Console.WriteLine("Backend: " + request.HttpMethod + " " + request.RawUrl);
		string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
		Dictionary<string, string> values = new Dictionary<string, string>();
		for (int i = 1; i + 1 < path.Length; i += 2)
			values[HttpUtility.UrlDecode(path[i])] = HttpUtility.UrlDecode(path[i + 1]);
		NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
		foreach (NameValueCollection pairs in new[] { request.QueryString, form })
		{
			foreach (string key in pairs.AllKeys)
				values[key] = pairs[key];
		}// foreach
		string file = Path.Combine(folder, path[0] + ".xml");
		string text = string.Empty;
		if (File.Exists(file))
		{
			text = File.ReadAllText(file);
			foreach (KeyValuePair<string, string> pair in values)
				text = text.Replace("{" + pair.Key + "}", SecurityElement.Escape(pair.Value));
		}
		else if (path[0].Length > 0)
		{
			context.Response.StatusCode = 404;
		}// if-else
		byte[] body = Encoding.UTF8.GetBytes(text);
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}// Answer
}// class BackendServer
