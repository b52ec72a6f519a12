/*
 * Drives the whole game through text commands: each test builds a GameScene, feeds it clicks,
 * touches, key presses and waits, then checks the returned screen text or looks at scene objects
 * directly. The constructor resets static state that would otherwise leak between tests: the
 * saved-settings file path and the random seed. Dispose then removes that file, and parallel runs
 * are switched off. Helpers steer the paddle under or away from the lowest moving ball, drop items
 * made from the ball's prefab fields, and read lives.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the start's scene and drives it with the start's commands.
/// </summary>
public class GameTests : IDisposable {

	/// <summary>
	/// Tests that check a restart assign a new scene here, so every helper after that point acts on
	/// the new one.
	/// </summary>
	GameScene scene;

	public GameTests() {
		// Each test gets its own file in the temp folder, so a sound setting or best score saved
		// by one test never reaches another. The file appears only when SetInt writes, and a
		// missing file loads as empty.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		// Seeded before the scene is built, so any use of UnityEngine.Random repeats the same way
		// on every run.
		UnityEngine.Random.InitState(3);
		scene = new GameScene();
	}

	/// <summary>
	/// File.Delete does not throw when the file was never written, as in tests that never call
	/// SetInt.
	/// </summary>
	public void Dispose() { File.Delete(PlayerPrefs.path); }

	/// <summary>
	/// Returns only the last command's screen, or null when given no commands.
	/// </summary>
	string run(params string[] commands) {
		string screen = null;
		foreach (string command in commands) screen = scene.run(command);
		return screen;
	}

	/// <summary>
	/// The invariant culture keeps the decimal point a dot in command text, whatever the machine's
	/// locale.
	/// </summary>
	static string number(float x) { return x.ToString(CultureInfo.InvariantCulture); }

	/// <summary>
	/// First throws when no ball tagged Ball exists, so a missing ball fails the test at once.
	/// </summary>
	MoveBall firstBall() { return UnityEngine.Object.FindObjectsOfType<MoveBall>().First(b => b.gameObject.tag == "Ball"); }

	/// <summary>
	/// The player's finger: each frame the paddle goes under the lowest ball in flight, or two away from it.
	/// </summary>
	string drive(Func<bool> until, bool dodge) {
		string screen = null;
		// Stops when the condition holds or after 20000 frames, so a stuck game ends the loop
		// instead of hanging. If the condition already holds, the result is null.
		for (int i = 0; i < 20000 && !until(); i++) {
			// Non-dynamic balls are skipped, since the physics step moves only dynamic bodies. The
			// lowest ball by y is the next to come down to the paddle.
			MoveBall lowest = UnityEngine.Object.FindObjectsOfType<MoveBall>()
				.Where(b => b.gameObject.tag == "Ball" && b.GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Dynamic)
				.OrderBy(b => b.transform.position.y).FirstOrDefault();
			// With no ball in flight the finger goes to x 0. Dodging moves it two units toward the
			// centre: a ball at 1.2 gives "touch move -0.8", a ball at -3 gives -1, and a ball at
			// exactly 0 gives 2.
			float x = lowest == null ? 0 : lowest.transform.position.x;
			screen = run("touch move " + number(dodge ? x + (x > 0 ? -2 : 2) : x));
		}
		return screen;
	}

	int lives() { return scene.life.getLifeCounter(); }

	/// <summary>
	/// An item as a broken brick drops it: a copy of the ball's item prefab, under GamePlay.
	/// </summary>
	string drop(string item, float x) {
		// Reads the MoveBall field whose name is item, by reflection. A name with no matching
		// field makes GetField return null, and the test fails with a null reference.
		GameObject prefab = (GameObject)typeof(MoveBall).GetField(item).GetValue(firstBall());
		// Placed one unit above the paddle's height of -4 and parented to GamePlay. The 40 waited
		// frames let it fall onto the paddle or past it.
		UnityEngine.Object.Instantiate(prefab, new Vector3(x, -3, 0), prefab.transform.rotation).transform.SetParent(scene.gamePlay.transform);
		return run("wait 40");
	}

	[Fact]
	public void StartShowsTheMenuWithTheBannerAndTheSavedSound() {
		// The fresh prefs file has no KeySound entry, so the menu falls back to sound on.
		Assert.Equal("menu, sound button on, music on | banner up", scene.screen());
		// A saved value of -1 followed by a new scene shows that the setting is read at start.
		PlayerPrefs.SetInt("KeySound", -1);
		scene = new GameScene();
		Assert.Equal("menu, sound button off, music on | banner up", scene.screen());
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void PlayStartsLevelOneWithTheBallOnThePaddle() {
		Assert.Equal("menu, sound button on, music off | banner down", run("click play"));
		Assert.Equal("game: score 0, level 1, lives 3, paddle x 0.00 width 1.50, balls 1, bricks 6, items [], ball at [0.00,-3.65] | start text: Level 1 | banner down", run("wait 30"));
		Assert.True(firstBall().getIsStartMove());
	}

	[Fact]
	public void DragMovesThePaddleAndTheBallAndTheFirstReleaseLaunches() {
		run("click play", "wait 30");
		// After touch down and move, both the paddle and the ball resting on it follow to x 2.
		Assert.Contains("paddle x 2.00", run("touch down 1", "touch move 2"));
		Assert.Equal(2, firstBall().transform.position.x);
		run("touch up");
		Assert.False(firstBall().getIsStartMove());
		Assert.InRange(firstBall().GetComponent<Rigidbody2D>().velocity.y, 7, 9.5f);
		Assert.DoesNotContain("start text", run("wait 20"));
		// Once the ball is in flight, a second press and release does not place it at the touch x.
		run("touch down -1", "touch up", "wait 5");
		Assert.NotEqual(-1, firstBall().transform.position.x);
	}

	[Fact]
	public void TheBallBouncesAndBreaksBricks() {
		run("click play", "wait 30", "touch down 0", "touch up");
		// Runs until fewer than three bricks tagged Brick remain. Unchanged lives show the ball
		// was never lost, and a stone brick is still standing.
		drive(() => UnityEngine.Object.FindObjectsOfType<BoxCollider2D>().Count(c => c.gameObject.tag == "Brick") < 3, false);
		Assert.Equal(3, lives());
		Assert.Contains("BrickStone", UnityEngine.Object.FindObjectsOfType<BoxCollider2D>().Select(c => c.gameObject.tag));
	}

	[Fact]
	public void GlassShowsItsFramesInTurnAndBreaksOnTheHitAfterTheLast() {
		run("click play", "wait 30");
		BrickGlass glass = UnityEngine.Object.FindObjectOfType<BrickGlass>();
		Assert.True(glass.nextFrame());
		Assert.True(glass.nextFrame());
		// After two nextFrame calls that return true, child 2 is the frame shown and child 1 is
		// hidden. The third call returns false.
		Assert.True(glass.transform.GetChild(2).gameObject.activeSelf);
		Assert.False(glass.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(glass.nextFrame());
	}

	[Fact]
	public void ThePaddleCatchesItemsAndMissedItemsGo() {
		run("click play", "wait 30");
		// Starting from 1.50, one widening gives 1.70 and one narrowing brings it back to 1.50.
		Assert.Contains("width 1.70", drop("ItemPlayerUp", 0));
		Assert.Contains("width 1.50", drop("ItemPlayerDown", 0));
		Assert.Contains("score 500", drop("ItemPlayer500", 0));
		Assert.Contains("balls 4", drop("ItemPlayerTriple", 0));
		drop("ItemFireball", 0);
		run("wait 20");
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<ForceZ>());
		// An item dropped at 2.5 misses the paddle at 0 and shows in the list with its x.
		Assert.Contains("ItemPlayer200@2.50", drop("ItemPlayer200", 2.5f));
		// Within 300 frames the fireball effect ends, and the missed item is gone.
		run("wait 300");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<ForceZ>());
		Assert.Contains("items []", run("wait 1"));
	}

	[Fact]
	public void ThePaddleWidthStaysWithinItsLimitsAndAHeartNeverPassesFullLives() {
		run("click play", "wait 30");
		for (int i = 0; i < 5; i++) scene.player.playerUpW();
		// If each step is 0.2, five widenings from 1.5 would reach 2.5 but stop at 2.1. Eight
		// narrowings from there stop at 1.1.
		Assert.Equal(2.1f, scene.player.transform.localScale.x, 3);
		for (int i = 0; i < 8; i++) scene.player.playerDownW();
		Assert.Equal(1.1f, scene.player.transform.localScale.x, 3);
		// A heart at full lives leaves lives at 3, and after one life is lost it brings them back
		// to 3.
		Assert.Contains("lives 3", drop("ItemPlayerHeart", 0));
		scene.life.lifeDown();
		Assert.Contains("lives 3", drop("ItemPlayerHeart", 0));
	}

	[Fact]
	public void TheLastBallLostCostsALifeAndResetsBallAndPaddle() {
		run("click play", "wait 30", "touch down 0", "touch up");
		// The finger still on the screen moves the paddle from its start, with the ball on it.
		Assert.Contains("lives 2, paddle x ", drive(() => lives() < 3, true));
		// Moving back to 0 shows a single ball again, sitting on the paddle.
		Assert.Contains("balls 1", run("touch move 0"));
		Assert.True(firstBall().getIsStartMove());
		Assert.Equal(scene.player.transform.position.x, firstBall().transform.position.x);
		Assert.Equal(-4, scene.player.transform.position.y);
	}

	[Fact]
	public void ABallLostWhileOthersPlayJustGoes() {
		run("click play", "wait 30");
		drop("ItemPlayerTriple", 0);
		// Dodges until only one ball is left. The other balls are lost without costing a life.
		drive(() => UnityEngine.Object.FindObjectOfType<ManagerBall>().getCountListBall() == 1, true);
		Assert.Equal(3, lives());
		Assert.True(firstBall().getIsStartMove());
	}

	[Fact]
	public void GameOverShowsTheScoreKeepsTheBestAndLeadsBackToTheMenu() {
		run("click play", "wait 30");
		drop("ItemPlayer100", 0);
		while (lives() > 0) {
			// Each round relaunches the ball and then dodges until a life is lost.
			run("touch down 0", "touch up");
			int before = lives();
			drive(() => lives() < before, true);
		}
		// Bricks broken on the way may drop more points.
		int score = int.Parse(scene.scoreLevel.txtScore.text);
		Assert.InRange(score, 100, 10000);
		Assert.Contains("game over dialog: score " + score, run("wait 20"));
		Assert.Equal(score, PlayerPrefs.GetInt("KeyHighScore", 0));
		// A lower score shown on the dialog leaves the saved best unchanged.
		scene.dialogGameOver.showDialog(50);
		Assert.Equal(score, PlayerPrefs.GetInt("KeyHighScore", 0));
		Assert.Equal("menu, sound button on, music on | banner up", run("click gameover.ok", "wait 30"));
	}

	[Fact]
	public void ALevelClearedBringsTheNextLevelWithOneBallOnThePaddle() {
		run("click play", "wait 30", "touch down 0", "touch up");
		drive(() => scene.scoreLevel.txtLevel.text == "2", false);
		string screen = run("wait 1");
		Assert.Contains("level 2, lives 3, paddle x 0.00 width 1.50, balls 1, bricks 14", screen);
		Assert.Contains("start text: Level 2", screen);
		Assert.True(firstBall().getIsStartMove());
	}

	[Fact]
	public void ALevelCompletesOnlyOnceNoBreakableBrickIsLeft() {
		run("click play", "wait 30");
		GameObject[] bricks = UnityEngine.Object.FindObjectsOfType<BoxCollider2D>().Select(c => c.gameObject)
			.Where(g => g.tag == "Brick" || g.tag == "BrickGlass").ToArray();
		// Every breakable brick but one is destroyed. With the survivor still present,
		// completedLevel keeps level 1.
		foreach (GameObject brick in bricks.Skip(1)) UnityEngine.Object.Destroy(brick);
		scene.gamePlay.completedLevel();
		Assert.Contains("level 1,", run("wait 5"));
		// As MoveBall does: completedLevel right after the Destroy, which takes effect at the frame's end.
		UnityEngine.Object.Destroy(bricks[0]);
		scene.gamePlay.completedLevel();
		Assert.Contains("level 2,", run("wait 2"));
	}

	[Fact]
	public void ScoreShowsTheBestScoreAndItsButtonReturnsToTheMenu() {
		PlayerPrefs.SetInt("KeyHighScore", 700);
		Assert.Equal("high score dialog: 700 | banner down", run("click score", "wait 40"));
		Assert.Equal("menu, sound button on, music on | banner up", run("click highscores.ok", "wait 30"));
	}

	[Fact]
	public void SoundButtonsSwitchTheSoundAndARestartKeepsIt() {
		Assert.StartsWith("menu, sound button off", run("click sound"));
		Assert.True(AudioListener.pause);
		Assert.Equal(0, AudioListener.volume);
		scene = new GameScene();
		Assert.StartsWith("menu, sound button off", scene.screen());
		Assert.StartsWith("menu, sound button on", run("click sound"));
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void EscapeOpensTheExitDialogNoClosesItYesQuits() {
		Assert.Contains("exit dialog", run("key escape", "wait 20"));
		Assert.DoesNotContain("exit dialog", run("click exit.no", "wait 20"));
		run("key escape", "wait 20", "click exit.yes");
		Assert.True(scene.quit);
	}

	[Fact]
	public void MenuClicksAreIgnoredWhileTheExitDialogShows() {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// Application.OpenURL only prints, so capturing the console is how the test sees whether
		// an address was opened.
		Console.SetOut(output);
		string screen = run("key escape", "click play", "click sound", "click rate", "wait 40");
		Console.SetOut(console);
		Assert.Equal("menu, sound button on, music on | exit dialog | banner up", screen);
		Assert.DoesNotContain("OpenURL", output.ToString());
		// The default of 1 comes back, which shows the ignored sound click saved nothing.
		Assert.Equal(1, PlayerPrefs.GetInt("KeySound", 1));
	}

	[Fact]
	public void RateAndMoreOpenTheirAddresses() {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		run("click rate", "click more");
		Console.SetOut(console);
		Assert.Contains("OpenURL " + Config.URL_RATE, output.ToString());
		Assert.Contains("OpenURL " + Config.URL_MORE, output.ToString());
	}

	[Fact]
	public void TheBannerIsLoadedAndUpOnTheMenuAndDownInTheGame() {
		Assert.True(GoogleMobileAds.Common.BannerClient.current.isLoaded);
		Assert.EndsWith("banner up", scene.screen());
		// After play, the game screen reports the banner down.
		Assert.EndsWith("banner down", run("click play", "wait 30"));
	}

}
