// Stand-in for the Unity engine's input, camera, application, saved settings, sound, particles and log:
// a plain replacement that keeps state and prints, with no device, screen or speaker behind it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		Escape,
	}

	/// <summary>
	/// The host sets the touch and keys of the coming frame; presses and releases last one frame.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held, pressed, released;
		static KeyCode keyDown;

		public static bool GetMouseButtonDown(int button) { return pressed; }
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonUp(int button) { return released; }
		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }

		public static void touch(bool isDown) {
			pressed = isDown && !held;
			released = !isDown && held;
			held = isDown;
		}

		public static void pressKey(KeyCode key) { keyDown = key; }

		internal static void endFrame() {
			pressed = released = false;
			keyDown = KeyCode.None;
		}
	}

	/// <summary>
	/// Screen and world coordinates are one.
	/// </summary>
	public class Camera : Component
	{
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		Android,
	}

	public static class Application
	{
		/// <summary>
		/// The game's target.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static event Action quitting;

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		public static void Quit() {
			Console.WriteLine("Quit");
			if (quitting != null) quitting();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>
	/// Kept in a small file of key=value lines, so a restart keeps them; the host or a test may move it.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "brick-game", "PlayerPrefs.txt");

		static Dictionary<string, int> load() {
			Dictionary<string, int> values = new Dictionary<string, int>();
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					int i = line.LastIndexOf('=');
					if (i > 0) values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
				}
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue) {
			int value;
			return load().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Dictionary<string, int> values = load();
			values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "=" + pair.Value);
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllLines(path, lines);
		}
	}

	/// <summary>
	/// Keeps whether it plays; nothing is heard.
	/// </summary>
	public class AudioSource : MonoBehaviour
	{
		public bool playOnAwake;
		public bool isPlaying { get; private set; }

		void Awake() {
			if (playOnAwake) Play();
		}

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	/// <summary>
	/// Draws nothing. With destroyOnStop, its object goes once duration has passed.
	/// </summary>
	public class ParticleSystem : MonoBehaviour
	{
		public float duration = 1;
		public bool destroyOnStop;

		void Start() {
			if (destroyOnStop) Destroy(gameObject, duration);
		}
	}
}
