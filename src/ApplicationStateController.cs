/*
 * Routes app lifecycle events to the game's controllers: launch loads prefs and user data, starts
 * ads and opens the game scene; pause and quit save prefs; each update checks the back key.
 */
using UnityEngine;

public static class ApplicationStateController {

    public static void Launched() {

        Input.multiTouchEnabled = false;

        UserPrefsController.LoadPrefs();

        UserDataController.init();

        GoogleAddmobController.Init();
        GoogleAddmobController.CreateBanner();

        
        // With no scene set yet, SetScene skips the fade and opens the game scene at once.
        GameSceneController.SetScene(GameSceneController.SceneId.PlayGame, true);
        ComController.Init();
    }

    public static void Resumed() {
    }

    public static void Update() {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            GameSceneController.HandleBackButton();
        }
    }

    public static void Paused() {
        UserPrefsController.SavePrefs();
    }

    public static void Quit() {
        UserPrefsController.SavePrefs();
    }
}
