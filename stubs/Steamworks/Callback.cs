// Stand-in for Steamworks.NET's callbacks, their data (UserStatsReceived_t ...), EResult and CGameID.
using System.Collections.Generic;

namespace Steamworks
{
	public class Callback<T>
	{
		public delegate void DispatchDelegate(T param);

		private static readonly List<Callback<T>> registered = new List<Callback<T>>();
		private readonly DispatchDelegate func;

		private Callback(DispatchDelegate func)
		{
			this.func = func;
		}

		public static Callback<T> Create(DispatchDelegate func)
		{
			Callback<T> callback = new Callback<T>(func);
			registered.Add(callback);
			return callback;
		}

		/// <summary>
		/// Callbacks run at once, inside the call that raised them, whereas Steamworks.NET delivers
		/// them when SteamAPI.RunCallbacks is called.
		/// </summary>
		internal static void Dispatch(T param)
		{
			foreach (Callback<T> callback in registered.ToArray())
			{
				callback.func(param);
			}
		}
	}

	public enum EResult
	{
		k_EResultOK = 1,
	}

	public struct UserStatsReceived_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
	}

	public struct UserAchievementStored_t
	{
		public ulong m_nGameID;
		public string m_rgchAchievementName;
	}

	public struct GameOverlayActivated_t
	{
		public byte m_bActive;
	}

	public struct CGameID
	{
		private readonly ulong m_GameID;

		public CGameID(ulong GameID)
		{
			m_GameID = GameID;
		}

		public static explicit operator ulong(CGameID that)
		{
			return that.m_GameID;
		}
	}
}
