using UnityEngine;

/// <summary>
/// The best score and the rated flag, to and from PlayerPrefs.
/// </summary>
public static class UserPrefsController {

	private const string BEST_SCORE_KEY = "BestScore";
	private const string RATE_US_KEY = "IsRateUs";

	public static void LoadPrefs(){
		Constants.playerData=new PlayerData();
		Constants.playerData.bestScores=PlayerPrefs.GetInt(BEST_SCORE_KEY,0);
		Constants.playerData.isRateUs=PlayerPrefs.GetInt(RATE_US_KEY,0)==1;
	}

	public static void SavePrefs(){
		PlayerPrefs.SetInt(BEST_SCORE_KEY,Constants.playerData.bestScores);
		PlayerPrefs.SetInt(RATE_US_KEY,Constants.playerData.isRateUs?1:0);
		PlayerPrefs.Save();
	}
}
