// The host's part, as Unity plays it: builds the game's scene from its own classes, runs the engine
// loop of stubs/, delivers taps and keys, and says what the screen shows. The tests use it too.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scene {
	/// <summary>Seconds of game time that each command runs; wait runs one second.</summary>
	public const float step = 0.2f;
	/// <summary>
	/// Only play, left, right, board, rate and later become keys of buttons in Build; back, pause,
	/// resume and wait are handled directly in Command.
	/// </summary>
	public static readonly string[] commands = { "play", "left", "right", "board", "rate", "later", "back", "pause", "resume", "wait" };
	public static SceneRefs refs;
	public static CloudController clouds;
	public static SoundController sounds;
	public static GameObject atlases;
	/// <summary>
	/// Button assigns by key, so each Build replaces the previous scene's objects instead of adding
	/// entries.
	/// </summary>
	public static readonly Dictionary<string, GameObject> buttons = new();

	/// <summary>
	/// The object is made active and then set as asked; with no parent it stays at the root.
	/// </summary>
	static GameObject Add(string name, GameObject parent = null, bool active = true) {
		var go = new GameObject(name);
		go.transform.parent = parent?.transform;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
		Add(name, parent, active).AddComponent<T>();

	/// <summary>
	/// Sets the local position, so under a parent it is an offset from it; returns the same object
	/// so calls can be chained.
	/// </summary>
	static GameObject At(GameObject go, float x, float y) {
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	// A tween waits, disabled, until the game plays it.
	static T Tween<T>(GameObject go) where T : UITweener {
		var tween = go.AddComponent<T>();
		tween.enabled = false;
		return tween;
	}

	/// <summary>
	/// Starts hidden, with DisableInSeconds beside the returned component; Describe reads that
	/// component's gameObject.
	/// </summary>
	static T Banner<T>(string name) where T : Component {
		var go = Add(name, null, false);
		go.AddComponent<DisableInSeconds>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The object is named after the button type, while the command is the key that Command looks
	/// up.
	/// </summary>
	static void Button(string command, ButtonController.ButtonType type, GameObject panel) {
		var button = Add<ButtonController>(type.ToString(), panel);
		button.buttonType = type;
		buttons[command] = button.gameObject;
	}

	/// <summary>A new scene in the game's first state, and its first frame run.</summary>
	public static void Build() {
		// Runs first so that the old scene's behaviours are detached and its coroutines and assets
		// dropped; after it the engine is not running, so no Awake runs until the first Frame.
		Engine.Reset();
		refs = Add<SceneRefs>("SceneRefs");
		refs.camera = Add("Camera");
		Tween<TweenPosition>(refs.camera);
		atlases = Add("Atlases");
		atlases.AddComponent<UIAtlas>();
		atlases.AddComponent<UIAtlas>();
		atlases.AddComponent<AtlasController>();
		refs.snow = Add("Snow", null, false);
		refs.moon = Add("Moon", null, false);
		refs.stars = Add("Stars", null, false);

		clouds = Add<CloudController>("Clouds");
		// The clouds start and end at mirrored points: cloud1 moves from x -500 to 500 at y 500,
		// and cloud2 from 500 to -500 at y 350.
		clouds.cloud1 = At(Add("Cloud1"), -500f, 500f);
		clouds.cloud1Target = At(Add("Cloud1Target"), 500f, 500f).transform;
		clouds.cloud2 = At(Add("Cloud2"), 500f, 350f);
		clouds.cloud2Target = At(Add("Cloud2Target"), -500f, 350f).transform;

		sounds = Add<SoundController>("Sounds");
		sounds.chop = Add<AudioSource>("Chop");
		sounds.beatBestScore = Add<AudioSource>("BeatBestScore");
		sounds.timeOver = Add<AudioSource>("TimeOver");
		sounds.logHit = Add<AudioSource>("LogHit");
		sounds.levelup = Add<AudioSource>("LevelUp");

		// Six branches at x 175, so all on the right, at y 250, 790, 1330 and up; Describe reports
		// the first as R3, since (250 + 330) / 180 = 3.2.
		refs.spriteList = Enumerable.Range(0, 6).Select(i => At(Add("Branch" + i), 175f, 250f + 540f * i)).ToArray();
		// At x -185, so Describe reports the player on the left at the start.
		refs.Man = At(Add("Man"), -185f, -260f);
		refs.player = refs.Man.AddComponent<UISprite>();
		refs.Man.AddComponent<UISpriteAnimation>();
		refs.graveSprite = At(Add("Grave", null, false), -226f, -260f);
		refs.lodgeToggle = Add("LodgeFront");
		// Each log flies over 0.5 seconds, so three command steps of 0.2 seconds finish it: the
		// factor reaches 0.4, then 0.8, then is clamped at 1.
		refs.cutLogsTweens = Enumerable.Range(0, 4).Select(i => {
			var log = Add("Log" + i);
			log.AddComponent<UISprite>();
			var tween = Tween<TweenTransform>(log);
			tween.duration = 0.5f;
			tween.from = At(Add("LogFrom" + i), 0f, -135f).transform;
			tween.to = Add("LogTo" + i).transform;
			return tween;
		}).ToArray();
		refs.smoke = Add("Smoke", null, false);
		refs.smoke.AddComponent<DisableInSeconds>();
		Tween<TweenPosition>(Add("Puff", refs.smoke));
		refs.levelUp = Banner<UILabel>("LevelUp");
		refs.beatBestScore = Banner<UISprite>("NewRecord");

		refs.startGameUI = Add("Start");
		Tween<TweenPosition>(refs.startGameUI);
		refs.title = Add("Title", refs.startGameUI);
		Button("play", ButtonController.ButtonType.Play, refs.startGameUI);
		Button("board", ButtonController.ButtonType.Leaderboard, refs.startGameUI);
		// The score labels are children of this panel, so they are shown and hidden with it.
		refs.gameOverUI = Add("GameOver", null, false);
		Tween<TweenPosition>(refs.gameOverUI);
		refs.gameOverScore = Add<UILabel>("GameOverScore", refs.gameOverUI);
		refs.bestScore = Add<UILabel>("BestScore", refs.gameOverUI);
		refs.playGameUI = Add("Play", null, false);
		refs.tapLeft = Add("TapLeft", refs.playGameUI);
		refs.tapRight = Add("TapRight", refs.playGameUI);
		Button("left", ButtonController.ButtonType.ChopLeft, refs.playGameUI);
		Button("right", ButtonController.ButtonType.ChopRight, refs.playGameUI);
		refs.score = Add<UILabel>("Score", refs.playGameUI);
		// Set so that Describe has a score to show before any round.
		refs.score.text = "0";
		refs.timeBar = Add<UISprite>("TimeBar", refs.playGameUI);
		refs.rateUs = Add("RateUs", null, false);
		Button("rate", ButtonController.ButtonType.Rate, refs.rateUs);
		Button("later", ButtonController.ButtonType.Later, refs.rateUs);
		refs.fader = Add("Fader", null, false);
		refs.fader.AddComponent<UISprite>();
		Tween<TweenAlpha>(refs.fader);

		// Added last: the first Frame wakes behaviours in the order they were added, so
		// SceneRefs.instance and SoundController.instance are set before GameManager's Start runs.
		Add<GameManager>("GameManager");
		Engine.Frame(step);
	}

	/// <summary>
	/// Runs one command, then the game for one step (wait: one second). A button takes a tap only
	/// while it is shown. False for an unknown command.
	/// </summary>
	public static bool Command(string command) {
		if (buttons.TryGetValue(command, out var button)) {
			// A hidden button ignores the tap, but the command still counts as known and a frame
			// still runs.
			if (button.activeInHierarchy) button.SendMessage("OnClick");
		} else if (command == "back") Input.ReleaseKey(KeyCode.Escape);
		else if (command == "pause" || command == "resume") Engine.Send("OnApplicationPause", command == "pause");
		else if (command == "wait") {
			// One second is Round(1 / 0.2) = 5 frames, and it returns before the extra frame that
			// other commands run.
			Run(1f);
			return true;
		} else return false;
		Engine.Frame(step);
		return true;
	}

	public static void Run(float seconds) {
		// A time under half a step rounds to zero, so no frame runs.
		for (int i = 0; i < Math.Round(seconds / step); i++) Engine.Frame(step);
	}

	/// <summary>
	/// What the screen shows; a branch's height counts trunk segments above the player, and at 0 or 1
	/// on a side it kills a chop from that side.
	/// </summary>
	public static string Describe() {
		var shown = new[] { refs.startGameUI, refs.title, refs.playGameUI, refs.gameOverUI, refs.rateUs, refs.graveSprite, refs.levelUp.gameObject, refs.beatBestScore.gameObject }
			.Where(go => go.activeInHierarchy).Select(go => go.name);
		// Branches below y -330 are dropped and the lowest three kept; for example y -330 gives 0
		// and y -150 gives 1.
		var branches = refs.spriteList.Select(b => b.transform.localPosition).Where(p => p.y >= -330f).OrderBy(p => p.y).Take(3)
			.Select(p => (p.x < 0f ? "L" : "R") + Math.Floor((p.y + 330f) / 180f));
		string line = "[" + string.Join(" ", shown) + "] score " + refs.score.text;
		if (refs.gameOverUI.activeInHierarchy) line += " | game over " + refs.gameOverScore.text + ", best " + refs.bestScore.text;
		// Newlines are replaced so that the description stays on one console line.
		if (refs.levelUp.gameObject.activeInHierarchy) line += " | " + refs.levelUp.text.Replace('\n', ' ');
		return line + " | time " + TimeHandler.time.ToString("0.00") + " | " + AtlasController.currentScene
			+ " | player " + (refs.player.transform.localPosition.x < 0f ? "left" : "right") + " | branches " + string.Join(" ", branches);
	}
}
