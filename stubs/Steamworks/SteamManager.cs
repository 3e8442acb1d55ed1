// Stand-in for the Steamworks.NET SteamManager (Steam sign-in; never signed in unless a test signs it in).
public static class SteamManager
{
	public static bool Initialized { get; private set; }

	// there is no Steam client here, so a reconnect never signs in
	public static void SAMA_Reconnect()
	{
	}

	public static void SignInForTest(bool signedIn)
	{
		Initialized = signedIn;
	}
}
