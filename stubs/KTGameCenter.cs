// Stands in for the KTGameCenter (iOS Game Center) plug-in: a plain stand-in, not rebuilt. Game
// Center is not on Android: a submitted score goes nowhere.
using System;

public class KTGameCenter
{
	static KTGameCenter shared;

	public event Action<string> GCUserAuthenticated;
	public event Action<string, string> GCScoreSubmitted;

	public static KTGameCenter SharedCenter()
	{
		return shared ?? (shared = new KTGameCenter());
	}

	public void SubmitScore(int score, string leaderboardId) { }
}
