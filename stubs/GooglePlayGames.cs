// Stands in for Stan's Assets Google Play games plug-in: a plain stand-in, not rebuilt. Connect,
// load and submit report success; submitted scores are kept per leaderboard (the best one).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
	public class Singleton<T> where T : class, new()
	{
		static T instance;
		public static T Instance { get { return instance ?? (instance = new T()); } }
	}
}

namespace SA.Common.Models
{
	// Marker only: the game names this namespace in a using line and uses nothing from it.
	public class ModelsMarker { }
}

public class GooglePlayResult
{
	public bool IsSucceeded;
	public string Message;
}

public class GP_LeaderboardResult : GooglePlayResult
{
	public GPLeaderBoard Leaderboard;
}

public class GooglePlayConnectionResult
{
	public bool IsSuccess;
}

public enum GPBoardTimeSpan { ALL_TIME }
public enum GPCollectionType { GLOBAL, FRIENDS }

public class GPScore
{
	public long LongScore;
}

public class GPLeaderBoard
{
	public string Id;
	GPScore best = new GPScore();

	public GPLeaderBoard(string id) { Id = id; }

	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection = GPCollectionType.GLOBAL)
	{
		return best;
	}

	internal void Keep(long score)
	{
		if (score > best.LongScore)
			best.LongScore = score;
	}
}

public class GooglePlayConnection
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public void Connect()
	{
		if (ActionConnectionResultReceived != null)
			ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = true });
	}
}

public class GooglePlayManager
{
	public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;
	public static event Action<GP_LeaderboardResult> ActionScoreSubmited;

	public int leaderboardsUIShown;
	Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();

	public void ShowLeaderBoardsUI()
	{
		leaderboardsUIShown++;
		Debug.Log("Google Play: leaderboards shown");
	}

	public void LoadLeaderBoards()
	{
		if (ActionLeaderboardsLoaded != null)
			ActionLeaderboardsLoaded(new GooglePlayResult { IsSucceeded = true });
	}

	// Null until a score was submitted to that id.
	public GPLeaderBoard GetLeaderBoard(string id)
	{
		GPLeaderBoard board;
		return boards.TryGetValue(id, out board) ? board : null;
	}

	public void SubmitScore(string id, long score)
	{
		GPLeaderBoard board = GetLeaderBoard(id);
		if (board == null)
			boards[id] = board = new GPLeaderBoard(id);
		board.Keep(score);
		if (ActionScoreSubmited != null)
			ActionScoreSubmited(new GP_LeaderboardResult { IsSucceeded = true, Message = "score " + score + " submitted", Leaderboard = board });
	}
}
