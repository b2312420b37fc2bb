/*
 * Uses Unity's Social API for the leaderboard: showing the board signs the player in first when
 * needed, and a successful sign-in opens the board.
 */
using UnityEngine;


public class GameServiceController : MonoBehaviour {

	public static string leaderboardId = "Choppin' Champs";
	public static bool isPlayerAuthenticated;
	
	// Use this for initialization
	public static void Init () {
	}
	
	/// <summary>
	/// Signs in first when the player is not signed in; AuthenticationComplete then shows the board.
	/// </summary>
	public static void ShowLeaderboard()
	{
		if(Social.localUser.authenticated)
			Social.ShowLeaderboardUI();
		else
			Authenticate();
	}	

	public static void Authenticate()
	{	
		Social.localUser.Authenticate(success => {
			if(success)
				AuthenticationComplete("");
			else
				AuthenticationFailed("");
		});
	}

	public static void SubmitScore(int score)
	{		
		// The callback only routes to the handlers; neither success nor failure changes any state.
		Social.ReportScore(score,leaderboardId,success => {
			if(success)
				SubmitScoreSucceeded(leaderboardId);
			else
				SubmitScoreFailed("");
		});
	}
	
	
	
	
	public static void AuthenticationComplete (string param) { 
		isPlayerAuthenticated =true;
		// Called again after sign-in succeeds, it now finds the user authenticated and shows the
		// board.
		ShowLeaderboard();
	}
	
	public static void AuthenticationFailed (string param){
		isPlayerAuthenticated=false;
	}
	
	
	public static void SubmitScoreSucceeded(string leaderboardId) { 
		
	}
	
	public static void SubmitScoreFailed(string message) {
		
	}
}
