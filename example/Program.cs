// The start: loads the scene, then reads one command a line and prints what the screen shows after it.
// Commands: click NAME (play, score, rate, more, sound, gameover.ok, highscores.ok, exit.yes, exit.no),
// key escape, touch down X, touch move X, touch up, wait N (frames of 0.02 s).
using System;

public static class Program {

	public static void Main() {
		GameScene scene = new GameScene();
		Console.WriteLine(scene.screen());
		string line;
		while (!scene.quit && (line = Console.ReadLine()) != null) {
			Console.WriteLine(scene.run(line));
		}
	}

}
