/*
 * Passes the given address, unchanged, to the engine's OpenURL.
 */
using UnityEngine;

public static class AndroidStoreFacade
{
	public static void OpenAndroidStore(string url)
	{
		Application.OpenURL(url);
	}
}
