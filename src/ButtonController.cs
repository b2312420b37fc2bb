using UnityEngine;

/// <summary>
/// One NGUI button of the scene; NGUI sends it OnClick when it is tapped.
/// </summary>
public class ButtonController : MonoBehaviour {

	public enum ButtonType {Play,ChopLeft,ChopRight,Leaderboard,Rate,Later}
	public ButtonType buttonType;

	private const string RATE_US_URL = "YOUR_STORE_PAGE_URL";

	void OnClick(){
		switch(buttonType){
		case ButtonType.Play:
			Play();
			break;
		case ButtonType.ChopLeft:
			GameController.DoChop(false);
			break;
		case ButtonType.ChopRight:
			GameController.DoChop(true);
			break;
		case ButtonType.Leaderboard:
			LeaderboardsController.showLeaderboard();
			break;
		case ButtonType.Rate:
			// Once rated, GameOver never asks again.
			Constants.playerData.isRateUs=true;
			Application.OpenURL(RATE_US_URL);
			NGUITools.SetActive(SceneRefs.instance.rateUs,false);
			break;
		case ButtonType.Later:
			NGUITools.SetActive(SceneRefs.instance.rateUs,false);
			break;
		}
	}

	/// <summary>
	/// On the start screen and again on the game-over screen; every round after the first counts
	/// as a retry.
	/// </summary>
	static void Play(){
		if(Constants.isGameRetried)
			Constants.retries++;
		Constants.isGameRetried=true;
		NGUITools.SetActive(SceneRefs.instance.startGameUI,false);
		NGUITools.SetActive(SceneRefs.instance.gameOverUI,false);
		NGUITools.SetActive(SceneRefs.instance.playGameUI,true);
		GameController.Initialization();
		Constants.isPlaying=true;
	}
}
