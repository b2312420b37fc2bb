using UnityEngine;

/// <summary>
/// Every reference of the scene that the static controllers read. instance is set in Awake, so it
/// is in place before any Start.
/// </summary>
public class SceneRefs : MonoBehaviour {

	public static SceneRefs instance;

	public GameObject snow,moon,stars;

	public GameObject Man;
	public UISprite player;
	public GameObject graveSprite;
	public GameObject tapLeft,tapRight;

	/// <summary>
	/// The branches, ordered bottom to top.
	/// </summary>
	public GameObject[] spriteList;
	/// <summary>
	/// The flying logs; GameController cycles through four.
	/// </summary>
	public TweenTransform[] cutLogsTweens;
	public GameObject lodgeToggle;
	public GameObject smoke;

	public UILabel score,bestScore,gameOverScore,levelUp;
	public UISprite beatBestScore;
	public UISprite timeBar;

	public GameObject startGameUI,title,gameOverUI,playGameUI,rateUs;
	public GameObject camera,fader;

	void Awake(){
		instance=this;
	}
}
