// Stand-in for Unity's Application, Screen, Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, LinuxPlayer = 13 }

	public static class Application
	{
		// This machine's platform; a host may set another.
		public static RuntimePlatform platform =
			RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer
			: RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get { return Host.LevelIndex(loadedLevelName); } }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		public static void LoadLevel(int index) { Host.LoadLevel(index); }

		// No browser here: the address is printed.
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are plain writable fields here, starting at 1024 by 768, whereas in
		/// Unity they are read-only properties that report the actual window.
		/// </summary>
		public static int width = 1024, height = 768;
		public static bool fullScreen;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in a text file, one "key<TAB>value" a line; the path is a setting (UNITY_PLAYERPREFS, or Path here).
	public static class PlayerPrefs
	{
		public static string Path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")
			?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "stunt-car", "playerprefs.txt");
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values()
		{
			if (values != null && loadedFrom == Path) return values;
			values = new Dictionary<string, string>();
			loadedFrom = Path;
			if (File.Exists(Path))
				foreach (string line in File.ReadAllLines(Path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
				}
			return values;
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		/// <summary>
		/// Each Set rewrites the whole file at once, unlike Unity, which writes PlayerPrefs to disk
		/// only on Save or when the player quits.
		/// </summary>
		static void Set(string key, string value)
		{
			Values()[key] = value;
			string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path));
			Directory.CreateDirectory(dir);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
			File.WriteAllLines(Path, lines);
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values().TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value); }
	}
}
