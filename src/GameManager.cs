using UnityEngine;

/// <summary>
/// The scene's start: hands the application's life and each frame to the static controllers.
/// </summary>
public class GameManager : MonoBehaviour {

	void Start () {
		ApplicationStateController.Launched();
	}

	void Update () {
		ApplicationStateController.Update();
		GameController.Update();
		TimeHandler.Update();
	}

	void OnApplicationPause (bool pauseStatus) {
		if(pauseStatus)
			ApplicationStateController.Paused();
		else
			ApplicationStateController.Resumed();
	}

	void OnApplicationQuit () {
		ApplicationStateController.Quit();
	}
}
