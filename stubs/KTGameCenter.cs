// Stands in for the KTGameCenter (iOS Game Center) plug-in: a plain stand-in, not rebuilt. It keeps
// the best submitted score per leaderboard and reports the submission as done.
using System;
using System.Collections.Generic;

public class KTGameCenter
{
	static KTGameCenter shared;

	public event Action<string> GCUserAuthenticated;
	public event Action<string, string> GCScoreSubmitted;
	public Dictionary<string, int> scores = new Dictionary<string, int>();

	public static KTGameCenter SharedCenter()
	{
		return shared ?? (shared = new KTGameCenter());
	}

	public void SubmitScore(int score, string leaderboardId)
	{
		int best;
		if (!scores.TryGetValue(leaderboardId, out best) || score > best)
			scores[leaderboardId] = score;
		if (GCScoreSubmitted != null)
			GCScoreSubmitted(leaderboardId, null);
	}
}
