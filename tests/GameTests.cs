/*
 * Xunit tests that play the game end to end through the scene's command and clock helpers. Each
 * test first calls Launch, which points the prefs at a file owned by this test instance, resets
 * the static game state and builds the scene; only then can Press send commands or Scene.Run and
 * Engine.Frame move time on. The helpers pick a side from the branch layout, so rounds can be
 * chopped safely or ended on purpose. Results are read from static game state, the scene's
 * references and the service counters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's state is static: one test at a time, each in a scene of its own.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable {
	/// <summary>
	/// A new Guid per test instance keeps saved prefs from leaking between tests, while a second
	/// Launch in the same test reuses this path and so loads what the first one saved.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	static SceneRefs refs => Scene.refs;

	// What a new start of the program finds: its own prefs file, fresh statics, no ad, nobody signed in.
	void Launch(Constants.Platform platform = Constants.Platform.Google) {
		PlayerPrefs.path = prefs;
		Constants.platform = platform;
		Constants.retries = 0;
		Constants.isGameRetried = Constants.isPlaying = false;
		GameSceneController.nextScene = GameSceneController.SceneId.None;
		GameServiceController.isPlayerAuthenticated = false;
		Social.localUser = new Social.LocalUser();
		AdMobAndroid.interstitialReady = false;
		// The scene is built last, after every static above has been reset.
		Scene.Build();
	}

	/// <summary>
	/// xUnit calls Dispose once after each test, so every prefs file is deleted when its test ends.
	/// </summary>
	public void Dispose() => File.Delete(prefs);

	/// <summary>
	/// A command the scene does not accept fails the test at once instead of being ignored.
	/// </summary>
	static void Press(string command) => Assert.True(Scene.Command(command));

	// A branch at height 0 or 1 (below y 30) on a side kills a chop from that side.
	static string DeadlySide() {
		// The first low branch in list order decides, and x below 0 counts as left; with no low
		// branch the result is null.
		var branch = refs.spriteList.FirstOrDefault(b => b.transform.localPosition.y < 30f);
		return branch is null ? null : branch.transform.localPosition.x < 0f ? "left" : "right";
	}

	/// <summary>
	/// With no deadly branch (null) this gives "left"; a low branch at x -175 gives "right".
	/// </summary>
	static string SafeSide() => DeadlySide() == "left" ? "right" : "left";

	// Chops on the safe side until done; a round that ends or stalls on the way fails the test.
	static void ChopUntil(Func<bool> done) {
		// The 200-chop cap stops a condition that never comes true from looping forever, and the
		// isPlaying check catches a round lost on a supposedly safe chop.
		for (int chop = 0; !done(); chop++) {
			Assert.True(chop < 200 && Constants.isPlaying, "the round ended on a safe chop");
			Press(SafeSide());
		}
	}

	/// <summary>
	/// Ends the round on a branch hit: safe chops until a low branch appears, then one chop on that
	/// branch's side.
	/// </summary>
	static void Die() {
		ChopUntil(() => DeadlySide() != null);
		Press(DeadlySide());
	}

	/// <summary>
	/// Heights come in spriteList order, so arrays from two calls can be compared branch by branch.
	/// </summary>
	static float[] Heights() => refs.spriteList.Select(b => b.transform.localPosition.y).ToArray();

	[Fact]
	public void LaunchFillsTheLevelsCreatesTheBannerAndOpensTheStartScreenWithoutTheFader() {
		Launch();
		Assert.True(UserData.levels.Count > 2);
		Assert.Equal("YOUR_GOOGLE_BANNER_AD_UNIT_ID", AdMobAndroid.bannerUnitId);
		Assert.Equal(GameSceneController.SceneId.PlayGame, GameSceneController.nextScene);
		Assert.False(refs.fader.activeSelf);
		Assert.True(refs.title.activeInHierarchy);
		Assert.False(refs.playGameUI.activeSelf || refs.gameOverUI.activeSelf || refs.rateUs.activeSelf);
	}

	[Fact]
	public void PlayLaysOutTheBranchesInOneOfTheFourSceneries() {
		// The two atlas names each scenery should load, in the order the atlas components are read
		// below.
		var atlasNames = new Dictionary<AtlasController.Scene, string[]> {
			[AtlasController.Scene.DAY] = new[] { "DayAtlas", "TiledDay Atlas" },
			[AtlasController.Scene.NIGHT] = new[] { "NightAtlas", "TiledNight Atlas" },
			[AtlasController.Scene.SNOW_DAY] = new[] { "SnowDay Atlas", "TiledSnowDay Atlas" },
			[AtlasController.Scene.SNOW_NIGHT] = new[] { "SnowNight Atlas", "TiledSnowNight Atlas" },
		};
		Launch();
		Press("play");
		Assert.True(Constants.isPlaying && refs.playGameUI.activeSelf && refs.tapLeft.activeSelf && refs.tapRight.activeSelf);
		Assert.False(refs.startGameUI.activeSelf || refs.gameOverUI.activeSelf);
		Assert.Equal(0, Constants.playerData.score);
		Assert.Equal(1, GameController.levelIndex);
		Assert.Equal(1f, refs.timeBar.fillAmount);

		var seen = new HashSet<AtlasController.Scene>();
		// The scenery is picked anew on each Initialization, so the loop reinitializes up to 200
		// times until all four have been seen; the first pass checks the layout from the play
		// command itself.
		for (int round = 0; round < 200 && seen.Count < 4; round++) {
			if (round > 0) GameController.Initialization();
			var scene = AtlasController.currentScene;
			seen.Add(scene);
			bool night = scene == AtlasController.Scene.NIGHT || scene == AtlasController.Scene.SNOW_NIGHT;
			bool snowy = scene == AtlasController.Scene.SNOW_DAY || scene == AtlasController.Scene.SNOW_NIGHT;
			Assert.Equal(snowy, refs.snow.activeSelf);
			Assert.Equal(night, refs.moon.activeSelf && refs.stars.activeSelf);
			var atlases = Scene.atlases.GetComponents<UIAtlas>();
			Assert.Equal("Atlases/" + atlasNames[scene][0], atlases[0].replacement.gameObject.name);
			Assert.Equal("Atlases/" + atlasNames[scene][1], atlases[1].replacement.gameObject.name);

			var branches = refs.spriteList.Select(b => b.transform.localPosition).OrderBy(p => p.y).ToArray();
			// The lowest branch sits at 250, the gaps are two, three or four segments of 180, and
			// branches sit 175 from the middle by day and 185 by night.
			Assert.Equal(250f, branches[0].y);
			for (int i = 1; i < branches.Length; i++)
				Assert.Contains(branches[i].y - branches[i - 1].y, new[] { 360f, 540f, 720f });
			Assert.All(branches, p => Assert.Equal(night ? 185f : 175f, Math.Abs(p.x)));
		}
		Assert.Equal(4, seen.Count);
	}

	[Fact]
	public void ASafeChopScoresBringsTheBranchesDownAndSendsTheLogAway() {
		Launch();
		Press("play");
		var before = Heights();
		Assert.False(TimeHandler.isTimeActivated);
		// The branches start three segments up, so the first two chops are safe on either side.
		Press("right");
		Assert.Equal(1, Constants.playerData.score);
		Assert.Equal("1", refs.score.text);
		// One safe chop lowers every branch by one 180 segment.
		Assert.Equal(before.Select(y => y - 180f), Heights());
		// A chop on the right sends the log to the left (x below 0); only one cut-log tween may be
		// running.
		Assert.True(refs.cutLogsTweens.Single(t => t.enabled).transform.position.x < 0f);
		Assert.True(TimeHandler.isTimeActivated);
		Scene.Run(0.6f);

		TimeHandler.time = 0.5f;
		Press("left");
		Assert.True(refs.cutLogsTweens.Single(t => t.enabled).transform.position.x > 0f);
		// The timer should be the 0.5 set by hand, plus 0.05 for the chop, less one step's drain
		// at level 1's speed, compared to 4 decimals.
		Assert.Equal(0.5f + 0.05f - UserData.levels[1].monkeySpeed * Scene.step, TimeHandler.time, 4);
		Assert.Equal(TimeHandler.time, refs.timeBar.fillAmount);

		for (int chop = 0; chop < 10; chop++) {
			before = Heights();
			Press(SafeSide());
			var after = Heights();
			// The recycled branch is the first one whose height went up instead of down; -1 means
			// none wrapped on this chop.
			int recycled = Enumerable.Range(0, after.Length).FirstOrDefault(i => after[i] > before[i], -1);
			if (recycled < 0) continue;
			// It must have been the lowest and come back as the highest, one normal gap above
			// where the old top branch lands after its 180 drop.
			Assert.Equal(before.Min(), before[recycled]);
			Assert.Equal(after.Max(), after[recycled]);
			Assert.Contains(after[recycled] - (before.Max() - 180f), new[] { 360f, 540f, 720f });
			return;
		}
		Assert.Fail("no branch came back to the top");
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1000)]
	public void ABranchOnThePlayersSideEndsTheRound(int best) {
		Launch();
		Press("play");
		// With best 0 this round's score becomes the best; with 1000 the old best stays.
		Constants.playerData.bestScores = best;
		ChopUntil(() => DeadlySide() != null);
		string side = DeadlySide();
		int score = Constants.playerData.score;
		// OnClick goes straight to the button object here, bypassing Press.
		Scene.buttons[side].SendMessage("OnClick");
		Assert.False(Constants.isPlaying);
		// The game-over screen is still hidden 0.05 s after the hit and shown by 0.11 s.
		Engine.Frame(0.05f);
		Assert.False(refs.gameOverUI.activeSelf);
		Engine.Frame(0.06f);
		Assert.True(refs.gameOverUI.activeSelf && refs.startGameUI.activeSelf);
		Assert.False(refs.playGameUI.activeSelf || refs.title.activeSelf);
		Assert.Equal(score.ToString(), refs.gameOverScore.text);
		Assert.Equal(Math.Max(score, best).ToString(), refs.bestScore.text);
		Assert.True(Scene.sounds.logHit.isPlaying);
		Assert.False(Scene.sounds.timeOver.isPlaying);
		Assert.True(refs.graveSprite.activeSelf);
		// The grave stands on the side of the hit: x -226 for left, 226 for right.
		Assert.Equal(side == "left" ? -226f : 226f, refs.graveSprite.transform.localPosition.x);
	}

	[Fact]
	public void WithNoChopAfterTheFirstTheTimeRunsOut() {
		Launch();
		Press("play");
		// Before the first chop the timer stays full; after it, 9 s leave the round going and 1.2
		// s more drain it to 0.
		Scene.Run(2f);
		Assert.Equal(1f, TimeHandler.time);
		Press(SafeSide());
		Scene.Run(9f);
		Assert.True(Constants.isPlaying);
		Scene.Run(1.2f);
		Assert.Equal(0f, TimeHandler.time);
		Assert.True(refs.gameOverUI.activeSelf);
		Assert.True(Scene.sounds.timeOver.isPlaying);
		Assert.False(Scene.sounds.logHit.isPlaying);
	}

	[Fact]
	public void LevelsFromTwoOnShowTheBannerAndSpeedUpAndANewRecordShowsOnceARound() {
		Launch();
		Press("play");
		Constants.playerData.bestScores = 0;
		int records = 0;
		// A record counts only when its banner goes from hidden to shown, and the test expects
		// that once, at score 6.
		for (int chop = 0; Constants.playerData.score < UserData.levels[2].chops; chop++) {
			Assert.True(chop < 200 && Constants.isPlaying);
			bool recordShown = refs.beatBestScore.gameObject.activeSelf;
			Press(SafeSide());
			int score = Constants.playerData.score;
			if (refs.beatBestScore.gameObject.activeSelf && !recordShown) {
				records++;
				Assert.Equal(6, score);
			}
			// Reaching level 1's chop count shows no banner and keeps level 1's drain speed.
			if (score == UserData.levels[1].chops) {
				Assert.False(refs.levelUp.gameObject.activeSelf);
				Assert.Equal(UserData.levels[1].monkeySpeed, TimeHandler.decreaseValue);
			}
		}
		Assert.Equal(1, records);
		Assert.True(refs.levelUp.gameObject.activeSelf);
		Assert.Equal("LEVEL UP!\n2", refs.levelUp.text);
		Assert.Equal(UserData.levels[2].monkeySpeed, TimeHandler.decreaseValue);
		Assert.True(Scene.sounds.levelup.isPlaying);
		Scene.Run(0.6f);
		Assert.False(refs.levelUp.gameObject.activeSelf);

		Die();
		Press("play");
		// In the second round the record banner shows again once the first round's best is passed.
		ChopUntil(() => Constants.playerData.score > Constants.playerData.bestScores);
		Assert.True(refs.beatBestScore.gameObject.activeSelf);

		// The last level's chops show the banner once; play then stays on the last level.
		int last = UserData.levels.Count - 1;
		// Reaching the last level's chop count shows its banner once; after 0.6 s and another chop
		// it stays hidden.
		ChopUntil(() => Constants.playerData.score == UserData.levels[last].chops);
		Assert.Equal("LEVEL UP!\n" + last, refs.levelUp.text);
		Scene.Run(0.6f);
		Press(SafeSide());
		Assert.False(refs.levelUp.gameObject.activeSelf);
	}

	[Fact]
	public void RetriesBringTheInterstitialsAndTheRateUsDialog() {
		Launch();
		// Over retries 0 to 10, interstitials are requested at 0, 2 and 7, shown at 5 and 10, and
		// the rate dialog opens only at 8.
		for (int retry = 0; retry <= 10; retry++) {
			int requests = AdMobAndroid.interstitialRequests, shown = AdMobAndroid.interstitialsShown;
			Press("play");
			Assert.Equal(retry, Constants.retries);
			Die();
			// At 0 nothing is loaded yet, so showing asks for one.
			Assert.Equal(retry % 5 == 2 || retry == 0, AdMobAndroid.interstitialRequests > requests);
			Assert.Equal(retry == 5 || retry == 10, AdMobAndroid.interstitialsShown > shown);
			Assert.Equal(retry == 8, refs.rateUs.activeSelf);
			Press("later");
			Assert.False(refs.rateUs.activeSelf);
		}
		// Setting the counter back lets the next round reach the dialog again; after "rate" it
		// stays closed on a later round as well.
		Constants.retries = 7;
		Press("play");
		Die();
		Press("rate");
		Assert.True(Constants.playerData.isRateUs);
		Assert.False(refs.rateUs.activeSelf);
		Constants.retries = 7;
		Press("play");
		Die();
		Assert.False(refs.rateUs.activeSelf);
	}

	[Fact]
	public void OnGoogleTheButtonSignsInAndShowsTheBoardAndGameOversThenSubmit() {
		Launch();
		// -1 marks that nothing was reported, since a player who is not signed in submits no
		// score.
		Social.reportedScore = -1;
		Press("play");
		Die();
		Assert.Equal(-1, Social.reportedScore);
		int shown = Social.leaderboardsShown;
		Press("board");
		Assert.True(Social.localUser.authenticated && GameServiceController.isPlayerAuthenticated);
		Assert.Equal(shown + 1, Social.leaderboardsShown);
		Press("play");
		Die();
		Assert.Equal(long.Parse(refs.gameOverScore.text), Social.reportedScore);
	}

	[Fact]
	public void OnAmazonTheFirstShowStartsGameCircleAndGameOversThenSubmit() {
		Launch(Constants.Platform.Amazon);
		int overlays = AGSLeaderboardsClient.overlaysShown;
		Press("board");
		Assert.True(AGSClient.IsServiceReady());
		// On Amazon the first board press only starts the service and shows no overlay.
		Assert.Equal(overlays, AGSLeaderboardsClient.overlaysShown);
		Press("play");
		Die();
		Assert.Equal(long.Parse(refs.gameOverScore.text), AGSLeaderboardsClient.submittedScore);
		Press("board");
		Assert.Equal(overlays + 1, AGSLeaderboardsClient.overlaysShown);
	}

	[Theory]
	[InlineData("pause")]
	[InlineData("back")]
	public void PauseAndQuitSaveThePrefsThatTheNextLaunchLoads(string command) {
		Launch();
		Constants.playerData.bestScores = 42;
		Constants.playerData.isRateUs = true;
		Press(command);
		// Only "back" quits; both commands save the prefs.
		Assert.Equal(command == "back", Engine.quit);
		// Launching again reuses this test's prefs file, so the values saved above are loaded
		// back.
		Launch();
		Assert.Equal(42, Constants.playerData.bestScores);
		Assert.True(Constants.playerData.isRateUs);
	}

	[Fact]
	public void EachCloudMovesToItsTargetAndStartsOver() {
		Launch();
		var clouds = new[] { (Scene.clouds.cloud1, Scene.clouds.cloud1Target), (Scene.clouds.cloud2, Scene.clouds.cloud2Target) };
		var starts = clouds.Select(c => c.Item1.transform.position).ToArray();
		// After 19.8 s each cloud is within 10 of its target; 0.6 s more brings it back within 30
		// of where it started.
		Scene.Run(19.8f);
		foreach (var (cloud, target) in clouds)
			Assert.True(Math.Abs(cloud.transform.position.x - target.position.x) < 10f);
		Scene.Run(0.6f);
		for (int i = 0; i < clouds.Length; i++)
			Assert.True(Math.Abs(clouds[i].Item1.transform.position.x - starts[i].x) < 30f);
	}
}
