// Stands in for Stan's Assets Android native pieces (AndroidSocialGate, AndroidMessage,
// SA_StatusBar): a plain stand-in, not rebuilt. The share sheet records what was shared and
// reports its result through OnShareIntentCallback: success unless a test sets shareSucceeds false.
using System;
using UnityEngine;

public static class AndroidSocialGate
{
	public static event Action<bool, string> OnShareIntentCallback;

	// Set by a test only.
	public static bool shareSucceeds = true;
	public static string lastCaption, lastMessage;
	public static Texture2D lastImage;

	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
		lastCaption = caption;
		lastMessage = message;
		lastImage = texture;
		Debug.Log("Share: " + caption + " | " + message);
		if (OnShareIntentCallback != null)
			OnShareIntentCallback(shareSucceeds, string.Empty);
	}
}

public static class AndroidMessage
{
	public static string lastMessage;

	public static void Create(string title, string message)
	{
		lastMessage = message;
		Debug.Log("Message: " + title + " | " + message);
	}
}

public static class SA_StatusBar
{
	public static string text;
}
