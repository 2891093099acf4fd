// Stand-in for UnityEngine.Application, Screen, SleepTimeout and SystemLanguage (the player's settings).
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// The player settings are plain fields. Quit only sets a flag and OpenURL prints the address
	/// to standard output, where Unity would exit the player and open the address.
	/// </summary>
	public static class Application
	{
		internal static bool quitRequested;
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_DATA");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity3d", "player");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");
		public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
		public static void Quit() { quitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen = true;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German,
		Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hugarian = 18
	}
}
