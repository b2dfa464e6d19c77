// Stand-in for Unity's player loop (UnityEngine): the host (example/Program.cs) names the levels
// and runs frames; the engine sends the scripts their messages by name, runs coroutines and Invoke
// on scaled time, loads levels at the end of the frame and prints what a player sees and hears.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal const float frameTime = 0.02f;
		internal static TextWriter output = Console.Out;
		internal static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		internal static string nextLevel;
		internal static bool quit;
		static readonly List<Timer> timers = new List<Timer>();

		class Timer
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public float at;
		}

		internal static void Say(string line)
		{
			output.WriteLine(line);
		}

		internal static void Load(string level)
		{
			Action build;
			if (!levels.TryGetValue(level, out build))
			{
				Debug.Log("Level '" + level + "' couldn't be loaded");
				return;
			}
			objects.Clear();
			destroyed.Clear();
			timers.Clear();
			build();
			Application.loadedLevelName = level;
			Time.levelLoadTime = Time.time;
			Say("level: " + level);
			foreach (GameObject o in objects.ToArray())
				Enter(o);
		}

		// an object enters the level or is activated: Awake the first time, then OnEnable
		internal static void Enter(GameObject o)
		{
			if (!objects.Contains(o))
				objects.Add(o);
			if (!o.active)
				return;
			if (!o.awake)
			{
				o.awake = true;
				Send(o, "Awake", null);
			}
			Send(o, "OnEnable", null);
		}

		internal static void Frame()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			foreach (MonoBehaviour b in Behaviours())
				Call(b, "Update", null);
			foreach (Timer t in timers.ToArray())
				if (t.at <= Time.time && objects.Contains(t.owner.gameObject))
				{
					timers.Remove(t);
					if (t.method != null)
						Call(t.owner, t.method, null);
					else
						StartCoroutine(t.owner, t.routine);
				}
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Behaviours())
			{
				GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
				GUI.enabled = true;
				Call(b, "OnGUI", null);
			}
			objects.RemoveAll(destroyed.Contains);
			destroyed.Clear();
			if (nextLevel != null)
			{
				string level = nextLevel;
				nextLevel = null;
				Load(level);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				if (o.active && !destroyed.Contains(o))
					foreach (Component c in o.components)
						if (c is MonoBehaviour)
							list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void Send(GameObject o, string method, object arg)
		{
			foreach (Component c in o.components.ToArray())
				if (c is MonoBehaviour)
					Call((MonoBehaviour)c, method, arg);
		}

		// a message, found by name on public and private methods, with or without its parameter;
		// one that returns IEnumerator runs as a coroutine; an exception is logged, as Unity does
		static void Call(MonoBehaviour b, string method, object arg)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator)
					StartCoroutine(b, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		// runs the coroutine up to its next yield; WaitForSeconds resumes it on scaled time
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
				{
					WaitForSeconds wait = routine.Current as WaitForSeconds;
					timers.Add(new Timer { owner = owner, routine = routine, at = Time.time + (wait == null ? 0 : wait.seconds) });
				}
			}
			catch (Exception e)
			{
				Debug.Log(e.GetType().Name + ": " + e.Message);
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			timers.Add(new Timer { owner = owner, method = method, at = Time.time + delay });
		}
	}
}
