// Stand-in for Amazon GameCircle (AGSClient, AGSLeaderboardsClient), which can't be had here: a plain
// leaderboard service that is ready once started and accepts every score, saying each call on the console.
using System;
using UnityEngine;

#pragma warning disable CS0067 // the failure events are part of the service, never raised here
public static class AGSClient {
	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;
	static bool ready;

	public static void Init(bool products, bool leaderboards, bool whispersync) {
		ready = true;
		Debug.Log("GameCircle: service ready");
		ServiceReadyEvent?.Invoke();
	}

	public static bool IsServiceReady() => ready;
}

public static class AGSLeaderboardsClient {
	public static event Action<string> SubmitScoreSucceededEvent;
	public static event Action<string, string> SubmitScoreFailedEvent;
	public static long submittedScore = -1;
	public static int overlaysShown;

	public static void SubmitScore(string leaderboardId, long score) {
		submittedScore = score;
		Debug.Log("GameCircle: score " + score + " submitted to " + leaderboardId);
		SubmitScoreSucceededEvent?.Invoke(leaderboardId);
	}

	public static void ShowLeaderboardsOverlay() {
		overlaysShown++;
		Debug.Log("GameCircle: leaderboards shown");
	}
}
