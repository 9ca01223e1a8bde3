/*
 * Links a Unity component to leaderboard services. Start subscribes to Google Play connection,
 * leaderboard-load and score-submit events, then begins a connection and a leaderboard load.
 * SubmitScore sends scores to Game Center through KTGameCenter, while ShowLeaderboard opens the
 * Google Play leaderboard UI. Submit results from Google Play are shown in a status bar and an
 * Android message.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using SA.Common.Models;
using SA.Common.Pattern;


public class GCentreManager : MonoBehaviour {
	/// <summary>
	/// Game Center leaderboard id used by SubmitScore; AndroidIDLeaderboard is the key looked up
	/// after the Android load.
	/// </summary>
	public string IDLeaderboard = "001";
	public string AndroidNameLeaderboard = "leaderboard_score";
	public string AndroidIDLeaderboard = "YOUR_ANDROID_LEADERBOARD_ID"; 
	
	public void ShowLeaderboard(){
		Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI ();
	}

	public void SubmitScore(int score){
		KTGameCenter.SharedCenter().SubmitScore(score, IDLeaderboard); // submit to ios
		print ("submitting score" + score + "  ID:" + IDLeaderboard);
	}

	void Start() {
		// Handlers are attached before Connect and LoadLeaderBoards so results raised by those
		// calls reach them.
		GooglePlayConnection.ActionConnectionResultReceived += ActionAndroidConnectionResultReceived;
		GooglePlayManager.ActionLeaderboardsLoaded += OnAndroidLeaderBoardsLoaded;
		GooglePlayManager.ActionScoreSubmited += OnScoreSubmited;
		
		Singleton<GooglePlayConnection>.Instance.Connect();
		Singleton<GooglePlayManager>.Instance.LoadLeaderBoards();
	}
	
	private void ActionAndroidConnectionResultReceived(GooglePlayConnectionResult result ) {
		if(result.IsSuccess) {
			Debug.Log("Connected!");
		} else {
		}
	}

	private void OnAndroidLeaderBoardsLoaded(GooglePlayResult result) {
		
		// The handler removes itself, so only the first load result after subscribing is
		// processed; later loads started in OnEnable are not handled here.
		GooglePlayManager.ActionLeaderboardsLoaded -= OnAndroidLeaderBoardsLoaded;
		
		if(result.IsSucceeded) {




			// Returns early when the loaded set has no board under AndroidIDLeaderboard, before
			// its score is read.
			if(Singleton<GooglePlayManager>.Instance.GetLeaderBoard(AndroidIDLeaderboard) == null) {

			return;
			}

			GPLeaderBoard leaderboard = Singleton<GooglePlayManager>.Instance.GetLeaderBoard(AndroidIDLeaderboard);
			
			long res = leaderboard.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME).LongScore;
		} else {
		}
	}   
	void OnScoreSubmited(GP_LeaderboardResult result) {
		
		string message = string.Empty;
		
		if(result.IsSucceeded) {
			// On success the text shows the all-time score from the friends collection of the
			// returned board.
			message = "Score Submited:  " + result.Message + " LeaderboardId: " + result.Leaderboard.Id + " LongScore: " + result.Leaderboard.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS).LongScore;
		} else {
			message = "Score Submit Fail:  " + result.Message;
		}
		// to status bar
		SA_StatusBar.text = message;
		AndroidMessage.Create("slic", message);
	}

	IEnumerator RegisterForGameCenter(){
		yield return new WaitForSeconds (.5f);
	}
	
	void OnEnable ()
	{
		Singleton<GooglePlayManager>.Instance.LoadLeaderBoards();
	}
	
	void OnDisable ()
	{
		
		KTGameCenter.SharedCenter().GCUserAuthenticated -= GCAuthentication;
		KTGameCenter.SharedCenter().GCScoreSubmitted -= ScoreSubmitted;
	}
	
	void OnDestroy ()
	{
		// These events are static, so each subscription made in Start must be removed here or the
		// destroyed object stays referenced.
		GooglePlayConnection.ActionConnectionResultReceived -= ActionAndroidConnectionResultReceived;
		GooglePlayManager.ActionLeaderboardsLoaded -= OnAndroidLeaderBoardsLoaded;
		GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;
	}
	
	void GCAuthentication(string status)
	{
		MonoBehaviour.print("delegate call back status= "+status);
	}
	
	void ScoreSubmitted(string leaderboardId, string error)
	{
		MonoBehaviour.print("score submitted with id "+leaderboardId+" and error= "+error);
	}
}
