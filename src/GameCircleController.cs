/*
 * Wraps the AGSClient leaderboard service: Init registers ready handlers and starts the client,
 * the ready handler hooks the score submission events, and SubmitScore and ShowLeaderboard act
 * only once the service is ready. Each handler is removed before it is added, so repeated Init
 * calls, such as the one from ShowLeaderboard, do not register it twice.
 */
using UnityEngine;





public class GameCircleController : MonoBehaviour {

	public static string leaderboardId = "Choppin' Champs";

	public static bool isPlayerAuthenticated;



	// Use this for initialization
	public static void Init () {
		

		// When the service is ready...

		AGSClient.ServiceReadyEvent -= serviceReadyHandler;
		AGSClient.ServiceReadyEvent += serviceReadyHandler;
		
		// When the service is not ready...

		AGSClient.ServiceNotReadyEvent -= serviceNotReadyHandler;
		AGSClient.ServiceNotReadyEvent += serviceNotReadyHandler;
		
		// Initialize the service with optional features.
		bool enableProductsService = true;

		bool enableLeaderboardsService = true;
		
		bool enableWhispersyncService = false;

		AGSClient.Init(enableProductsService, enableLeaderboardsService, enableWhispersyncService);


	}

	private static void serviceNotReadyHandler(string error) {
		Debug.Log("GameCircle: Service is not ready:" + error);

	}

	private static void serviceReadyHandler() {
	
		// Submission outcomes are only logged by the handlers below.
		AGSLeaderboardsClient.SubmitScoreSucceededEvent -= submitScoreSucceeded;
		AGSLeaderboardsClient.SubmitScoreSucceededEvent += submitScoreSucceeded;
		AGSLeaderboardsClient.SubmitScoreFailedEvent -= submitScoreFailed;
		AGSLeaderboardsClient.SubmitScoreFailedEvent += submitScoreFailed;
	}


	private static void submitScoreFailed(string leaderboardId,string error)
	{
		Debug.Log("Submit score failed......."+leaderboardId + " , "+error);
	}

	private static void submitScoreSucceeded(string leaderboardId)
	{
		Debug.Log("submitScoreSucceeded......."+leaderboardId);
	}



	public static void Authenticate()
	{
		 

	}


	 

	public static void SubmitScore(int score)
	{
		// A score sent while the service is not ready is dropped, not queued.
		if(AGSClient.IsServiceReady()){


			AGSLeaderboardsClient.SubmitScore(leaderboardId, score);
		}


	}


	public static void AuthenticationComplete (string param) { 
		isPlayerAuthenticated =true;

	}
	
	public static void AuthenticationFailed (string param){
		isPlayerAuthenticated=false;
	}
	
	
	public static void SubmitScoreSucceeded() { 
	
	}
	
	public static void SubmitScoreFailed(string error) {
		

		
	}

	public static void ShowLeaderboard() {
		Debug.Log("CPGameCircle: Show leaderboard request...");
		
		// if service is not ready, let's initialize again.
		if (!AGSClient.IsServiceReady()) {
			Debug.Log("CPGameCircle: Service not ready, initializing...");
			Init();
			
			// Nothing is shown this time; the board opens only on a later request once the service
			// is ready.
			return;
		}
		
		Debug.Log("CPGameCircle: Service is ready, calling show leaderboards overlay");
		// service is ready
	AGSLeaderboardsClient.ShowLeaderboardsOverlay();
	}

}
