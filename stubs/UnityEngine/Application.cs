// Stand-in for the Unity engine's platform services: Application, Input, Debug, PlayerPrefs (in memory), SystemInfo, Resources and the render objects.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { Android, OSXEditor }
	
	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string loadedLevelName;
		
		// scenes are not written: loading one keeps its name and destroys what DontDestroyOnLoad does not keep
		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel: " + name);
			loadedLevelName = name;
			foreach (GameObject go in GameObject.all.ToArray())
			{
				if (!go.kept)
					go.Destroy();
			}// foreach
		}// LoadLevel
	}// class Application
	
	public enum KeyCode { Escape }
	
	public static class Input
	{
		public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		
		// true only in the frame the key went down
		public static bool GetKeyDown(KeyCode key)
		{
			return pressed.Contains(key) && !held.Contains(key);
		}// GetKeyDown
	}// class Input
	
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}// Log
	}// class Debug
	
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		
		public static string GetString(string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : string.Empty;
		}// GetString
		
		public static void SetString(string key, string value)
		{
			values[key] = value;
		}// SetString
	}// class PlayerPrefs
	
	public static class SystemInfo
	{
		public static readonly string deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
	}// class SystemInfo
	
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			return File.Exists(file) ? new Texture2D { name = path } : null;
		}// Load
	}// class Resources
	
	public class Texture2D : Object
	{
	}// class Texture2D
	
	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}// Find
	}// class Shader
	
	public class Material : Object
	{
		public Texture2D mainTexture;
		
		public Material(Shader shader)
		{
		}// Material
	}// class Material
}
