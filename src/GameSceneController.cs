using UnityEngine;

/// <summary>
/// Switches scenes with an optional fade: SetScene records the old and new scene, then either fades
/// the overlay in or calls NextScene at once; NextScene closes the old scene, opens the new one and
/// fades back out. nextSceneHandled lets a second NextScene call just hide the fader.
/// </summary>
public static class GameSceneController {
    public enum SceneId { None, PlayGame };
    public static SceneId nextScene = SceneId.None;
    static bool nextSceneHandled = false;
    static SceneId previousScene = SceneId.None;

    public static void SetScene(SceneId scene, bool doFader = true) {
        // previousScene takes the last requested scene, so CloseLastScene closes whatever SetScene
        // opened before.
        previousScene = nextScene;
        nextScene = scene;
        nextSceneHandled = false;

        if (previousScene != SceneId.None && doFader) {
            FaderIn();
        } else {
            NextScene(false);
        }
    }

    public static void NextScene(bool doFadeOut = true) {
        if (nextSceneHandled) {
            TweenAlpha ta = GetFaderTweenAlpha();
            ta.gameObject.SetActive(false);
            return;
        }
        CloseLastScene();
        if (nextScene == SceneId.PlayGame) {
            GameController.OpenScene();
        } 
        nextSceneHandled = true;
        if (doFadeOut) {
            FaderOut();
        }
    }

    static void CloseLastScene() {
        if (previousScene == SceneId.PlayGame) {
            GameController.CloseScene();
        }
    }

    /// <summary>
    /// The back button quits; the quit path saves the prefs.
    /// </summary>
    public static void HandleBackButton() {
        Application.Quit();
    }

    static void FaderIn() {
        TweenAlpha ta = GetFaderTweenAlpha();
        ta.gameObject.SetActive(true);
        ta.enabled = true;
        ta.from = 0;
        ta.to = 1f;
        ta.ResetToBeginning();
    }

    static void FaderOut() {
        TweenAlpha ta = GetFaderTweenAlpha();
        ta.from = 1f;
        ta.to = 0;
        ta.ResetToBeginning();
        ta.PlayForward();
    }

    /// <summary>
    /// Each call looks the tween up again on SceneRefs.instance.fader, so the fader object needs a
    /// TweenAlpha component.
    /// </summary>
    static TweenAlpha GetFaderTweenAlpha() {
        return SceneRefs.instance.fader.GetComponent<TweenAlpha>();
    }
}
