using UnityEngine;


public class GameServiceController : MonoBehaviour {

	/// <summary>
	/// Same ID string as GameCircleController.leaderboardId.
	/// </summary>
	public static string leaderboardId = "Choppin' Champs";
	public static bool isPlayerAuthenticated;
	
	// Use this for initialization
	public static void Init () {
	}
	
	public static void ShowLeaderboard()
	{
	}	

	public static void Authenticate()
	{	
		
	}

	public static void SubmitScore(int score)
	{		
	}
	
	
	
	
	/// <summary>
	/// A successful sign-in goes straight to the leaderboard.
	/// </summary>
	public static void AuthenticationComplete (string param) { 
		isPlayerAuthenticated =true;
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
