using UnityEngine;

/// <summary>
/// The time bar: full at 1, drained by decreaseValue a second once the first chop of a round
/// activates it; running out kills the player.
/// </summary>
public static class TimeHandler {

	public static float time;
	public static float decreaseValue;
	public static bool isTimeActivated;

	private const float maxTime = 1f;
	private const float chopTime = 0.05f;

	/// <summary>
	/// GameOver hides the bar, so a new round shows it again.
	/// </summary>
	public static void TimeReset(){
		time=maxTime;
		isTimeActivated=false;
		decreaseValue=UserData.levels[1].monkeySpeed;
		SceneRefs.instance.timeBar.gameObject.SetActive(true);
		ShowTime();
	}

	public static void AddTime(){
		time=time+chopTime>maxTime?maxTime:time+chopTime;
		ShowTime();
	}

	/// <summary>
	/// Called each frame; drains only while a round is played.
	/// </summary>
	public static void Update(){
		if(!isTimeActivated || !Constants.isPlaying)
			return;
		time-=decreaseValue*Time.deltaTime;
		if(time<=0f)
		{
			time=0f;
			isTimeActivated=false;
			GameController.isManDead=true;
			GameController.ManDead();
		}
		ShowTime();
	}

	static void ShowTime(){
		SceneRefs.instance.timeBar.fillAmount=time/maxTime;
	}
}
