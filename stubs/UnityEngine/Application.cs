// Stand-in for UnityEngine's Application (engine not available here).
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13, LinuxEditor = 16,
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;

		// Host side: set once the game asked to quit.
		public static bool QuitRequested { get; set; }

		public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\') + "/Game_Data";
		public static string streamingAssetsPath { get; set; } = dataPath + "/StreamingAssets";
		public static string productName { get; set; } = "Something Ate My Alien";
		/// <summary>
		/// This is always LinuxPlayer here, whatever the host runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static string[] BuildTags { get; private set; } = new string[0];

		public static void SetBuildTags(string[] buildTags) { BuildTags = buildTags; }
		/// <summary>
		/// OpenURL only prints the URL and Quit only sets QuitRequested, whereas Unity opens the
		/// browser and closes the player.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
		public static void Quit() { QuitRequested = true; }

		// A new run of the game starts with no one listening.
		internal static void ResetLogHandlers()
		{
			logMessageReceived = null;
			logMessageReceivedThreaded = null;
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}
	}
}
