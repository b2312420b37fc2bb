/*
 * Holds the scene's five sounds behind a static instance set in Awake, so static code can play
 * each one by name and stop them all for a new round.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	public static SoundController instance;

	public AudioSource chop,beatBestScore,timeOver,logHit,levelup;

	void Awake(){
		instance=this;
	}

	public void PlayChop(){
		chop.Play();
	}

	public void PlayBeatBestScore(){
		beatBestScore.Play();
	}

	public void PlayTimeOver(){
		timeOver.Play();
	}

	public void PlayLogHit(){
		logHit.Play();
	}

	public void PlayLevelup(){
		levelup.Play();
	}

	/// <summary>
	/// Stops every sound for a new round.
	/// </summary>
	public void SoundReset(){
		chop.Stop();
		beatBestScore.Stop();
		timeOver.Stop();
		logHit.Stop();
		levelup.Stop();
	}
}
