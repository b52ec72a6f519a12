// The engine's part: builds the scene as the engine would load it, wiring the scripts as the editor
// would (art is blank: objects have only sizes and positions), takes typed commands and tells what the
// screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using GoogleMobileAds.Common;

public class GameScene {

	/// <summary>
	/// Rows run top to bottom. Level one holds 4 B and 2 G, so it starts with 6 breakable bricks.
	/// Level two holds 12 B and 2 G, so it starts with 14. The tests check both counts.
	/// </summary>
	static readonly string[][] LEVELS = {
		new[] { "BB..BB", ".G..G.", "..SS.." },
		new[] { "GBBBBG", "B.SS.B", "BBBBBB" },
	};
	/// <summary>
	/// Each name must also be a public field of MoveBall, because the prefab is stored with
	/// GetField(name). An unknown name makes GetField return null, and SetValue then throws.
	/// </summary>
	static readonly string[] ITEMS = { "ItemPlayerUp", "ItemPlayerDown", "ItemPlayerHeart", "ItemPlayerTriple", "ItemFireball", "ItemPlayer100", "ItemPlayer200", "ItemPlayer500" };
	/// <summary>
	/// The touch area spans y -5.0 to -3.8, so a touch at -4.8 always lands inside it.
	/// </summary>
	const float TOUCH_Y = -4.8f;

	public Menu menu;
	public GamePlay gamePlay;
	public ScoreLevelManager scoreLevel;
	public ManagerLife life;
	public ManagerSoundOnOff sound;
	public ManagerTextStartGame startText;
	public DialogGameOver dialogGameOver;
	public HighScores highScores;
	public DialogExit dialogExit;
	public Player player;
	public bool quit;
	TweenAlpha menuAlpha;

	public GameScene() {
		Engine.reset();
		// The game's statics as a fresh start of the app has them.
		Menu.isShow = true;
		GamePlay.isCompletedLevel = false;
		GamePlay.isGameOver = false;
		// Once this is set, run() steps no further frames.
		Application.quitting += () => quit = true;

		make("Main Camera").AddComponent<Camera>();
		ManagerAudionBall audio = make("Audio").AddComponent<ManagerAudionBall>();
		// Every public field gets its own child AudioSource, named after the field. A new field
		// needs no other wiring.
		foreach (FieldInfo f in typeof(ManagerAudionBall).GetFields()) f.SetValue(audio, make(f.Name, audio.gameObject).AddComponent<AudioSource>());

		GameObject menuObject = make("Menu");
		menu = menuObject.AddComponent<Menu>();
		menuAlpha = menuObject.AddComponent<TweenAlpha>();
		menuAlpha.duration = 0.5f;
		// button() and screen() treat the menu as up while this tween's value is above zero.
		menuAlpha.tweenFactor = 1;
		menu.mAudioMenu = make("Music", menuObject).AddComponent<AudioSource>();
		menu.mAudioMenu.playOnAwake = true;
		sound = menuObject.AddComponent<ManagerSoundOnOff>();
		sound.btnSoundOn = make("SoundOn", menuObject).AddComponent<UISprite>();
		sound.btnSoundOff = make("SoundOff", menuObject).AddComponent<UISprite>();

		GameObject hud = make("ScoreLevel");
		TweenAlpha hudAlpha = hud.AddComponent<TweenAlpha>();
		hudAlpha.from = 1;
		hudAlpha.to = 0;
		hudAlpha.tweenFactor = 1;
		// The tween is at its end, value 0, so the score bar starts hidden.
		hudAlpha.value = 0;
		menu.mScoreLevel = hud;
		scoreLevel = hud.AddComponent<ScoreLevelManager>();
		scoreLevel.txtScore = make("Score", hud).AddComponent<UILabel>();
		scoreLevel.txtLevel = make("Level", hud).AddComponent<UILabel>();
		life = hud.AddComponent<ManagerLife>();
		life.mLife = new[] { make("Life1", hud), make("Life2", hud), make("Life3", hud) };

		// Popups start at scale zero, and shows() counts them hidden until they grow.
		startText = popup("StartText").AddComponent<ManagerTextStartGame>();
		startText.txtLevel = startText.gameObject.AddComponent<UILabel>();
		menu.mManagerTextStartGame = startText;
		dialogGameOver = popup("DialogGameOver").AddComponent<DialogGameOver>();
		dialogGameOver.txtScore = dialogGameOver.gameObject.AddComponent<UILabel>();
		highScores = popup("HighScores").AddComponent<HighScores>();
		highScores.txtScore = highScores.gameObject.AddComponent<UILabel>();
		dialogExit = popup("DialogExit").AddComponent<DialogExit>();
		make("Admob").AddComponent<Admob>();

		GameObject root = make("GamePlay");
		gamePlay = root.AddComponent<GamePlay>();
		menu.gamePlay = gamePlay;
		// The area spans x -3 to 3 and y -5.0 to -3.8. As a trigger, balls pass through it.
		box(make("AreaTouchControll", root, 0, -4.4f), 6, 1.2f).isTrigger = true;
		// The side walls are 1 wide at ±3.5, so their inner faces sit at ±3.0. The top and bottom
		// inner faces sit at ±5.0.
		border("border_left", root, -3.5f, 0, 1, 12);
		border("border_right", root, 3.5f, 0, 1, 12);
		border("border_top", root, 0, 5.5f, 8, 1);
		border("border_bottom", root, 0, -5.5f, 8, 1);

		GameObject paddle = make("Player", root, 0, -4);
		paddle.tag = "Player";
		// screen() reports this x scale as the paddle width. It is 1.50 at the start.
		paddle.transform.localScale = new Vector3(1.5f, 1, 1);
		box(paddle, 1, 0.3f);
		player = paddle.AddComponent<Player>();
		paddle.AddComponent<MovePlayer>().mManagerTextStartGame = startText;

		ParticleSystem explosion = particles("Explosion", true);
		// Zero gravity. The ball rests just above the paddle at y -4 and stays kinematic until
		// launched.
		GameObject ball = prefab("Ball", 0, -3.65f, 0.3f, 0);
		ball.tag = "Ball";
		ball.GetComponent<Rigidbody2D>().isKinematic = true;
		// A gravity scale of -1 makes the fireball rise.
		GameObject fireBall = prefab("FireBall", 0, -3.4f, 0.3f, -1);
		fireBall.AddComponent<ForceZ>();
		fireBall.AddComponent<KillItem>();
		MoveBall ballMove = ball.AddComponent<MoveBall>(), fireMove = fireBall.AddComponent<MoveBall>();
		foreach (MoveBall m in new[] { ballMove, fireMove }) {
			m.force = 10000;
			m.mExplosion = explosion;
			m.heathBrickGlassParticleSystem = particles("GlassBurst", false);
		}
		ballMove.ballParticleSystem = particles("Trail", false);
		// A fireball never launches, so its trail is a burst that goes by itself.
		fireMove.ballParticleSystem = explosion;
		foreach (string name in ITEMS) {
			GameObject item = prefab(name, 0, 0, 0.4f, 0.3f);
			// The tag keeps the ItemPlayer prefix, which screen() filters items on.
			item.tag = name == "ItemFireball" ? "ItemPlayerFire" : name;
			item.GetComponent<BoxCollider2D>().isTrigger = true;
			item.AddComponent<KillItem>();
			// Both balls share the same item prefabs.
			typeof(MoveBall).GetField(name).SetValue(ballMove, item);
			typeof(MoveBall).GetField(name).SetValue(fireMove, item);
		}
		player.mExplosion = explosion;
		player.FireBall = fireBall;
		make("ManagerBall", root).AddComponent<ManagerBall>().ball = ball;

		gamePlay.levels = new GameObject[LEVELS.Length];
		for (int i = 0; i < LEVELS.Length; i++) gamePlay.levels[i] = layout(i);
		// Hidden until play. screen() shows the game part only while this object is active.
		root.SetActive(false);
		// One frame runs before the first command, so screen() already reads the started scene.
		Engine.frame();
	}

	static GameObject make(string name, GameObject parent = null, float x = 0, float y = 0) {
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform);
		// Set after parenting, so x and y are world coordinates.
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static BoxCollider2D box(GameObject g, float width, float height) {
		BoxCollider2D c = g.AddComponent<BoxCollider2D>();
		c.size = new Vector2(width, height);
		return c;
	}

	static void border(string name, GameObject parent, float x, float y, float width, float height) {
		GameObject g = make(name, parent, x, y);
		g.tag = "Border";
		box(g, width, height);
	}

	static GameObject popup(string name) {
		GameObject g = make(name);
		g.AddComponent<TweenScale>();
		g.transform.localScale = Vector3.zero;
		return g;
	}

	static GameObject prefab(string name, float x, float y, float size, float gravityScale) {
		GameObject g = make(name, null, x, y);
		g.isPrefab = true;
		box(g, size, size);
		g.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
		return g;
	}

	static ParticleSystem particles(string name, bool destroyOnStop) {
		GameObject g = make(name);
		g.isPrefab = true;
		ParticleSystem p = g.AddComponent<ParticleSystem>();
		p.duration = 0.5f;
		p.destroyOnStop = destroyOnStop;
		return p;
	}

	/// <summary>
	/// A level layout: B a brick, G glass with three damage frames, S stone, a dot nothing.
	/// </summary>
	static GameObject layout(int index) {
		GameObject level = make("Level" + (index + 1));
		level.isPrefab = true;
		string[] rows = LEVELS[index];
		for (int r = 0; r < rows.Length; r++) {
			for (int c = 0; c < rows[r].Length; c++) {
				char kind = rows[r][c];
				if (kind == '.') continue;
				// Column c goes to x = -2.5 + c, from -2.5 to 2.5. Row r goes to y = 3.5 - 0.5r,
				// so row 2 sits at 2.5.
				GameObject brick = make("Brick", level, -2.5f + c, 3.5f - 0.5f * r);
				// Any other character than '.', 'B' or 'G' becomes stone.
				brick.tag = kind == 'B' ? "Brick" : kind == 'G' ? "BrickGlass" : "BrickStone";
				box(brick, 0.9f, 0.4f);
				if (kind != 'G') continue;
				brick.AddComponent<BrickGlass>();
				// Only the first damage frame starts visible.
				for (int f = 0; f < 3; f++) make("Frame" + f, brick).SetActive(f == 0);
			}
		}
		return level;
	}

	/// <summary>
	/// Runs one typed command and the frames it takes; returns what the screen then shows.
	/// </summary>
	public string run(string line) {
		// Words are lowercased and split on any run of spaces. A blank line runs no frame.
		string[] w = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return screen();
		int frames = 1;
		// The command is the first two words. The argument is the third word, or the second when
		// there are only two. For "touch move 2" the command is "touch move" and the argument is
		// "2". For "wait 30" the argument is "30".
		string command = string.Join(" ", w, 0, Math.Min(w.Length, 2));
		string argument = w.Length > 2 ? w[2] : w.Length > 1 ? w[1] : "";
		float number;
		bool isNumber = float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		if (w[0] == "wait" && w.Length == 2 && isNumber) {
			// The cast truncates: "wait 2.9" runs 2 frames, and a negative count runs none.
			frames = (int)number;
		} else if (line.Trim() == "key escape") {
			Input.pressKey(KeyCode.Escape);
		} else if ((command == "touch down" || command == "touch move") && w.Length == 3 && isNumber) {
			Input.mousePosition = new Vector3(number, TOUCH_Y, 0);
			Input.touch(true);
		} else if (command == "touch up" && w.Length == 2) {
			Input.touch(false);
		} else if (w[0] == "click" && w.Length == 2) {
			Action click = button(argument);
			// Returns without running a frame.
			if (click == null) return "no button '" + argument + "' on the screen";
			click();
		} else {
			return "unknown command: " + line.Trim();
		}
		for (int i = 0; i < frames && !quit; i++) Engine.frame();
		return screen();
	}

	Action button(string name) {
		// Mid-fade still counts as up.
		bool menuUp = menuAlpha.value > 0;
		switch (name) {
			case "play": return menuUp ? menu.playClick : null;
			case "score": return menuUp ? menu.scoreClick : null;
			case "rate": return menuUp ? menu.Rate : null;
			case "more": return menuUp ? menu.FaceBook : null;
			// When the on button shows, a click switches the sound off.
			case "sound": return !menuUp ? null : shows(sound.btnSoundOn) ? sound.soundOnClick : sound.soundOffClick;
			case "gameover.ok": return shows(dialogGameOver) ? dialogGameOver.okClick : null;
			case "highscores.ok": return shows(highScores) ? highScores.okClick : null;
			case "exit.yes": return shows(dialogExit) ? dialogExit.yesClick : null;
			case "exit.no": return shows(dialogExit) ? dialogExit.noClick : null;
		}
		return null;
	}

	static bool shows(Component c) {
		return c.gameObject.activeSelf && c.transform.localScale.x > 0;
	}

	public string screen() {
		List<string> parts = new List<string>();
		if (menuAlpha.value > 0) {
			parts.Add("menu, sound button " + (shows(sound.btnSoundOn) ? "on" : "off") + ", music " + (menu.mAudioMenu.isPlaying ? "on" : "off"));
		}
		if (gamePlay.gameObject.activeSelf) {
			int bricks = 0, lives = 0;
			foreach (BoxCollider2D c in UnityEngine.Object.FindObjectsOfType<BoxCollider2D>()) {
				// Stone is left out, so the count is what must still break to clear the level.
				if (c.gameObject.tag == "Brick" || c.gameObject.tag == "BrickGlass") bricks++;
			}
			foreach (GameObject icon in life.mLife) {
				if (icon.activeSelf) lives++;
			}
			List<string> items = new List<string>(), balls = new List<string>();
			foreach (KillItem k in UnityEngine.Object.FindObjectsOfType<KillItem>()) {
				// The fireball also has a KillItem but is not tagged ItemPlayer, so the prefix
				// keeps it out.
				if (k.gameObject.tag.StartsWith("ItemPlayer")) items.Add(k.gameObject.tag + "@" + k.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture));
			}
			foreach (MoveBall b in UnityEngine.Object.FindObjectsOfType<MoveBall>()) {
				// Only "Ball" tags are listed, so the fireball is never counted.
				if (b.gameObject.tag == "Ball") balls.Add(string.Format(CultureInfo.InvariantCulture, "{0:0.00},{1:0.00}", b.transform.position.x, b.transform.position.y));
			}
			parts.Add(string.Format(CultureInfo.InvariantCulture, "game: score {0}, level {1}, lives {2}, paddle x {3:0.00} width {4:0.00}, balls {5}, bricks {6}, items [{7}], ball at [{8}]",
				scoreLevel.txtScore.text, scoreLevel.txtLevel.text, lives, player.transform.position.x, player.transform.localScale.x,
				UnityEngine.Object.FindObjectOfType<ManagerBall>().getCountListBall(), bricks, string.Join(" ", items), string.Join(" ", balls)));
		}
		if (shows(startText)) parts.Add("start text: " + startText.txtLevel.text);
		if (shows(dialogGameOver)) parts.Add("game over dialog: score " + dialogGameOver.txtScore.text);
		if (shows(highScores)) parts.Add("high score dialog: " + highScores.txtScore.text);
		if (shows(dialogExit)) parts.Add("exit dialog");
		parts.Add("banner " + (BannerClient.current != null && BannerClient.current.isShown ? "up" : "down"));
		return string.Join(" | ", parts);
	}

}
