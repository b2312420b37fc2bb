/*
 * Global settings and shared round state; GameController reads and writes the score data and
 * playing flag, and uses the retry counters to time review prompts and ads.
 */
using UnityEngine;

public static class Constants {

    public enum GameMode { TimeAttack, LongRun, BlindFaith, };
	public enum GameEndState { Won, Lost, };

	public static Platform platform = Platform.Google;
	public static string releaseVersion = "SQ 1.1";


	public enum Platform{Amazon,iOS,Google,Web};

	public static GameMode gameMode;
	public static GameEndState gameEndState;
	public static float gameScore;
	public static bool isPlaying;
	public static int retries = 0;
	public static int showAdRetries = 5;
	public static PlayerData playerData;
	public static bool isGameRetried;
	public static int askForReviewRetries = 8;

}
