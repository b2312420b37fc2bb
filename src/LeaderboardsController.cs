/// <summary>
/// Sends leaderboard calls to GameCircle on Amazon and to Google's services otherwise.
/// </summary>
public static class LeaderboardsController {

	/// <summary>
	/// On Amazon, signed in means the GameCircle service is ready.
	/// </summary>
	public static bool isPlayerAuthenticated(){
		if(Constants.platform==Constants.Platform.Amazon)
			return AGSClient.IsServiceReady();
		return GameServiceController.isPlayerAuthenticated;
	}

	public static void submitScore(int score){
		if(Constants.platform==Constants.Platform.Amazon)
			GameCircleController.SubmitScore(score);
		else
			GameServiceController.SubmitScore(score);
	}

	public static void showLeaderboard(){
		if(Constants.platform==Constants.Platform.Amazon)
			GameCircleController.ShowLeaderboard();
		else
			GameServiceController.ShowLeaderboard();
	}
}
