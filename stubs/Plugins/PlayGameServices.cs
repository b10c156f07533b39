// Stand-in for the sign-in service: a player signs in on authenticate and out on signOut. Not the
// service.
using UnityEngine;

public static class PlayGameServices
{
	public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews)
	{
		Debug.Log("Sign-in service ready");
	}

	public static bool isSignedIn()
	{
		return s_bSignedIn;
	}

	public static void authenticate()
	{
		s_bSignedIn = true;
		Debug.Log("Signed in");
	}

	public static void signOut()
	{
		s_bSignedIn = false;
		Debug.Log("Signed out");
	}

	static bool s_bSignedIn;
}
