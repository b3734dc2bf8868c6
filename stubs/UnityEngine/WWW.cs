// Stand-in for the Unity engine's WWW and WWWForm: real HTTP requests through System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient();
		private readonly Task _request;
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return _request.IsCompleted; } }
		
		public WWW(string url) : this(url, null)
		{
		}// WWW
		
		public WWW(string url, WWWForm form)
		{
			_request = Send(url, form);
		}// WWW
		
		private async Task Send(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}// try-catch
		}// Send
		
		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}// EscapeURL
	}// class WWW
	
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		
		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}// AddField
	}// class WWWForm
}
