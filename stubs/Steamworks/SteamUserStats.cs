// Stand-in for Steamworks.NET's SteamUserStats and SteamUtils (achievements kept in memory while signed in).
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamUtils
	{
		public static uint GetAppID()
		{
			// This is a fixed app ID, whereas Steam reports the running app's ID.
			return 1047870;
		}
	}

	public static class SteamUserStats
	{
		private static readonly Dictionary<string, uint> unlocked = new Dictionary<string, uint>();
		private static readonly List<string> notStored = new List<string>();

		public static bool RequestCurrentStats()
		{
			if (!SteamManager.Initialized)
			{
				return false;
			}
			// The stats arrive at once, within this call, rather than later through Steam's
			// callbacks.
			Callback<UserStatsReceived_t>.Dispatch(new UserStatsReceived_t { m_nGameID = SteamUtils.GetAppID(), m_eResult = EResult.k_EResultOK });
			return true;
		}

		public static bool GetAchievementAndUnlockTime(string pchName, out bool pbAchieved, out uint punUnlockTime)
		{
			punUnlockTime = 0;
			pbAchieved = SteamManager.Initialized && unlocked.TryGetValue(pchName, out punUnlockTime);
			return SteamManager.Initialized;
		}

		public static bool SetAchievement(string pchName)
		{
			if (!SteamManager.Initialized)
			{
				return false;
			}
			if (!unlocked.ContainsKey(pchName))
			{
				unlocked[pchName] = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				notStored.Add(pchName);
			}
			return true;
		}

		public static bool ClearAchievement(string pchName)
		{
			if (!SteamManager.Initialized)
			{
				return false;
			}
			unlocked.Remove(pchName);
			notStored.Remove(pchName);
			return true;
		}

		public static bool StoreStats()
		{
			if (!SteamManager.Initialized)
			{
				return false;
			}
			string[] stored = notStored.ToArray();
			notStored.Clear();
			foreach (string name in stored)
			{
				Callback<UserAchievementStored_t>.Dispatch(new UserAchievementStored_t { m_nGameID = SteamUtils.GetAppID(), m_rgchAchievementName = name });
			}
			return true;
		}
	}
}
