/*
 * Caches the scene references and opens the rate-us panel when GameController asks for a review.
 */
using UnityEngine;

public static class ComController {

	public static void Init()
	{
		refs = SceneRefs.instance;
		Input.multiTouchEnabled = false;

	}
	public static void RateUs()
	{
		NGUITools.SetActive(SceneRefs.instance.rateUs,true);
	}

	public static SceneRefs refs = null;


	public static void UpdateSoundBtns() {
	}
}
