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
	public static int shares;
	public static string lastCaption, lastMessage, lastFilter;
	public static Texture2D lastImage;

	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
		shares++;
		lastCaption = caption;
		lastMessage = message;
		lastImage = texture;
		lastFilter = packageNamePattern;
		Debug.Log("Share: " + caption + " | " + message);
		if (OnShareIntentCallback != null)
			OnShareIntentCallback(shareSucceeds, string.Empty);
	}
}

public static class AndroidMessage
{
	public static string lastTitle, lastMessage;

	public static void Create(string title, string message)
	{
		lastTitle = title;
		lastMessage = message;
		Debug.Log("Message: " + title + " | " + message);
	}
}

public static class SA_StatusBar
{
	public static string text;
}
