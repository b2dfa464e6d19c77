// Stand-in for Unity's Time, Screen, Application, Debug and Input (UnityEngine): the members that
// the game's scripts call. The host sets each frame's input; all times are scaled times.
namespace UnityEngine
{
	public static class Time
	{
		internal static float levelLoadTime;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 800 here, where Unity gives the size of the screen or window.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 800; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static bool isEditor { get { return false; } }

		// done at the end of the frame
		public static void LoadLevel(string name)
		{
			Engine.nextLevel = name;
		}

		public static void Quit()
		{
			Engine.quit = true;
			Engine.Say("quit");
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Say("log: " + message);
		}
	}

	public enum KeyCode { Escape, Home }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static Touch[] touchList = new Touch[0];
		internal static KeyCode? key;
		internal static string buttonDown, buttonUp;
		internal static bool mouseDown, mouseUp;

		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
		public static bool GetButtonDown(string name) { return buttonDown == name; }
		public static bool GetButtonUp(string name) { return buttonUp == name; }
		/// <summary>
		/// Any button but 0 is never down here, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	}
}
