// The host: does the Unity engine's part for the game's scripts. It builds each level's objects
// with their inspector values (there are no scene files here), runs frames of 0.02 s and turns
// typed commands into taps, keys, held buttons, swipes and the ball's contacts (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each command is a name and its arguments, split on spaces; times S are seconds of scaled
	/// game time, and click coordinates are GUI pixels with y counted down from the top.
	/// </summary>
	const string usage = "usage: click X Y | key NAME | press BUTTON S | swipe X1 Y1 X2 Y2 S | wait S | hoop | rim | floor | look";
	/// <summary>
	/// Set only when Court builds a level; the hoop, rim and floor commands send their contacts to
	/// these objects.
	/// </summary>
	static GameObject hoop, rim, floor;

	public static void Main(string[] args)
	{
		// With no argument the game starts at the Main Menu level.
		Run(args.Length > 0 ? args[0] : "Main Menu", Console.In, Console.Out);
	}

	/// <summary>
	/// Registers the three level builders, resets the quit flag and the clock, and loads the saved
	/// preferences before the first level is built. It then runs one command per input line until a
	/// script quits or the input ends, and saves the preferences after either.
	/// </summary>
	public static void Run(string level, TextReader input, TextWriter output)
	{
		Engine.output = output;
		Engine.levels["Main Menu"] = MainMenu;
		Engine.levels["PlayMode"] = Engine.levels["ArcadeMode"] = Court;
		Engine.levels["Example"] = () => new GameObject("Main").AddComponent<Main>();
		Engine.quit = false;
		Time.time = 0;
		Time.timeScale = 1;
		PlayerPrefs.Load();
		Engine.Load(level);
		// One frame before the first command, so every script has had Start, Update and OnGUI once
		// and `look` already has a screen to show.
		Frame();
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines are skipped; a known name with the wrong number or kind of arguments
			// prints the usage line, as an unknown name does.
			if (words.Length > 0 && !Command(words[0], words.Skip(1).ToArray()))
				Engine.Say(usage);
		}
		PlayerPrefs.Save();
	}

	static bool Command(string name, string[] a)
	{
		// Every argument is parsed as a number, and words that are not numbers become NaN. Only
		// key and press may carry a word; press checks its own seconds itself.
		float[] n = a.Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		if (n.Any(float.IsNaN) && name != "key" && name != "press")
			return false;
		KeyCode key;
		// The case label is the name and the argument count, so `click 10 20` matches "click 2"
		// and `click 10` matches nothing.
		switch (name + " " + a.Length)
		{
			case "click 2":
				GUI.tap = new Vector2(n[0], n[1]);
				// The mouse position counts y up from the bottom, unlike the GUI tap. For example,
				// `click 100 300` taps (100, 300) and puts the mouse at (100, 500) on the
				// 800-pixel screen.
				Input.mousePosition = new Vector3(n[0], Screen.height - n[1], 0);
				Input.mouseDown = true;
				Frame();
				Input.mouseUp = true;
				Frame();
				return true;
			case "key 1":
				if (!Enum.TryParse(a[0], out key))
					return false;
				// The key is down for the first frame only, because Frame clears it; the second
				// frame runs with no key.
				Input.key = key;
				Frame();
				Frame();
				return true;
			case "press 2":
				if (float.IsNaN(n[1]))
					return false;
				Input.buttonDown = a[0];
				// The button-down is seen in the first of these frames only, and the button-up
				// comes in one more frame. For example, `press Jump 0.5` gives 25 frames, then a
				// 26th with the button-up.
				for (int i = Math.Max(1, Frames(n[1])); i > 0; i--)
					Frame();
				Input.buttonUp = a[0];
				Frame();
				return true;
			case "swipe 5":
				int frames = Math.Max(1, Frames(n[4]));
				for (int i = 0; i <= frames; i++)
				{
					// Frames plus one touches: Began, then Moved, then Ended, with the position
					// moving in a straight line. For example, `swipe 0 0 100 0 0.04` gives 2
					// frames: Began at x 0, Moved at 50, Ended at 100.
					TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames ? TouchPhase.Ended : TouchPhase.Moved;
					Vector2 position = new Vector2(n[0] + (n[2] - n[0]) * i / frames, n[1] + (n[3] - n[1]) * i / frames);
					Input.touchList = new[] { new Touch { phase = phase, position = position } };
					Frame();
				}
				return true;
			case "wait 1":
				// A time under half a frame runs nothing. Math.Round rounds halves to even, so
				// `wait 0.01` runs 0 frames and `wait 0.03` runs 2.
				for (int i = Frames(n[0]); i > 0; i--)
					Frame();
				return true;
			case "hoop 0":
			case "rim 0":
			case "floor 0":
				// The last launched ball in the object list, which is the one added most recently.
				GameObject ball = Engine.objects.LastOrDefault(Launched);
				if (ball == null)
					Engine.Say("no ball in flight");
				else if (name == "hoop")
					Engine.Send(hoop, "OnTriggerEnter", ball.GetComponent<Collider>());
				else
					Engine.Send(name == "rim" ? rim : floor, "OnCollisionEnter", new Collision { relativeVelocity = ball.rigidbody.velocity });
				// One frame after the contact lets the scripts react to it in their Update.
				Frame();
				return true;
			case "look 0":
				// Shows what OnGUI drew in the last frame, then every active object.
				GUI.drawn.ForEach(Engine.Say);
				foreach (GameObject o in Engine.objects.Where(o => o.active))
					Engine.Say(Describe(o));
				return true;
		}
		return false;
	}

	static int Frames(float seconds)
	{
		// The number of whole 0.02 s frames nearest to the time; 0.5 s gives 25.
		return (int)Math.Round(seconds / Engine.frameTime);
	}

	// one frame with the input set for it; the input lasts that frame only
	static void Frame()
	{
		Engine.Frame();
		GUI.tap = null;
		Input.touchList = new Touch[0];
		Input.key = null;
		Input.buttonDown = Input.buttonUp = null;
		Input.mouseDown = Input.mouseUp = false;
	}

	// a ball that a shooter has let go
	static bool Launched(GameObject o)
	{
		return o.rigidbody != null && o.rigidbody.useGravity;
	}

	static string Describe(GameObject o)
	{
		string text = "object " + o.name + " " + o.transform.position;
		if (Launched(o))
			text += " velocity " + o.rigidbody.velocity;
		if (o.GetComponent<ParticleEmitter>()?.emit == true)
			text += " emits";
		if (o.animation != null && o.animation.queued.Count > 0)
			text += " animation " + o.animation.queued.Last();
		if (o.GetComponent<AudioSource>()?.mute == true)
			text += " muted";
		return text;
	}

	static void MainMenu()
	{
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<AudioSource>();
		menu.AddComponent<Music>();
		Styles(menu.AddComponent<HUDPrefab>());
	}

	// PlayMode and ArcadeMode: the court, the shooters, the hoop, rim and floor, the cameras
	static void Court()
	{
		Styles(new GameObject("Score").AddComponent<Score>());
		new GameObject("Powerbar").AddComponent<Powerbar>().barColor = new Texture { name = "barColor", width = 26, height = 1 };
		NewBall newBall = new GameObject("NewBall").AddComponent<NewBall>();
		newBall.yVel = 8;
		newBall.zVel = 6;
		newBall.launchPos = new Transform[5];
		// The five shooters stand 2 apart from x -4 to 4, with their launch points and ball
		// parents 2 up and 0.5 ahead of them.
		for (int i = 0; i < 5; i++)
		{
			float x = 2 * i - 4;
			GameObject player = Place("player" + (i + 1), x, 0, 0);
			player.AddComponent<Animation>();
			// These fields are filled by name, because their names are built from the shooter's
			// number.
			Set(newBall, "player" + (i + 1), player);
			newBall.launchPos[i] = Place("launchPos" + (i + 1), x, 2, 0.5f).transform;
			Set(newBall, "b" + (i + 1) + "Parent", Place("b" + (i + 1) + "Parent", x, 2, 0.5f).transform);
		}

		hoop = Place("Hoop", 0, 3, 6);
		hoop.AddComponent<AudioSource>();
		hoop.AddComponent<Sounds>();
		ThroughHoop through = hoop.AddComponent<ThroughHoop>();
		through.foamParticle = Place("Foam", 0, 3, 6).AddComponent<ParticleEmitter>();
		through.fireParticle = Place("Fire", 0, 3, 6).AddComponent<ParticleEmitter>();
		through.basketBall = Ball("Basketball");
		through.flameBall = Ball("Flameball");
		through.net = Clip("net");
		through.clapping = Clip("clapping");

		rim = Place("Rim", 0, 3, 6.2f);
		rim.AddComponent<AudioSource>();
		rim.AddComponent<Sounds>();
		rim.AddComponent<HoopAnim>().rim = Clip("rim");

		floor = Place("Floor", 0, 0, 3);
		floor.AddComponent<AudioSource>();
		floor.AddComponent<Sounds>();
		BallDropSound drop = floor.AddComponent<BallDropSound>();
		drop.dropSound = Clip("drop");
		drop.whistleSound = Clip("whistle");

		GameObject court = new GameObject("Court") { tag = "Court" };
		court.AddComponent<AudioSource>();
		court.AddComponent<Music>();

		GameObject center = Place("BallCenter", 0, 2, 3);
		center.transform.eulerAngles = new Vector3(0, 0, 30);
		center.AddComponent<BallCenter>();
		Place("Main Camera", 0, 4, -6).AddComponent<FollowBall>().target = center.transform;

		PlayerCam cams = new GameObject("PlayerCam").AddComponent<PlayerCam>();
		// The player cameras stand from x -4 (player 1) to 4 (player 5), behind the court.
		for (int i = 1; i <= 5; i++)
			Set(cams, "player" + i + "Cam", Place("Player" + i + "Cam", 2 * i - 6, 3, -4));
		cams.player1CamOn = true;
	}

	static GameObject Place(string name, float x, float y, float z)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	// a prefab: no level object until it is instantiated
	static GameObject Ball(string name)
	{
		GameObject ball = new GameObject(name, false);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Collider>();
		ball.AddComponent<HowBouncy>().bounciness = 0.6f;
		return ball;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static void Set(object target, string field, object value)
	{
		// Only public instance or static fields are found; a name with no such field makes
		// GetField return null, and SetValue then throws a NullReferenceException.
		target.GetType().GetField(field).SetValue(target, value);
	}

	// Unity gives every GUIStyle field of a script a style; each is named after its field here
	static void Styles(MonoBehaviour script)
	{
		foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(GUIStyle)))
			field.SetValue(script, new GUIStyle { name = field.Name });
	}
}
