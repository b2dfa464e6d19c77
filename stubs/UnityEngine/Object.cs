// Stand-in for Unity's objects (UnityEngine): Object, GameObject, Component, Transform and
// MonoBehaviour with the members that the game's scripts call; the host builds levels with
// new GameObject(...) and AddComponent<T>(), as a Unity editor script would.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		// a copy of a GameObject with copies of its components, entering the level as Unity's clone does
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here, and anything else throws InvalidCastException;
			// the clone's tag stays null and it starts active, where Unity's Instantiate also
			// clones components and copies the tag and active state.
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)", false);
			foreach (Component c in source.components.GetRange(1, source.components.Count - 1))
			{
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Enter(clone);
			return clone;
		}

		// the object leaves the level at the end of the frame
		public static void Destroy(Object obj)
		{
			// A component throws InvalidCastException here, where Unity's Destroy removes just
			// that component.
			Engine.destroyed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();		// the Transform first
		internal bool active = true, awake;
		public string tag { get; set; }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inLevel)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			if (inLevel)
				Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		public Component GetComponent(string type)
		{
			return components.Find(c => c.GetType().Name == type);
		}

		/// <summary>
		/// Deactivating sends no OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wake = value && !active;
			active = value;
			if (wake)
				Engine.Enter(this);
		}

		public void SendMessage(string methodName)
		{
			// With no receiver nothing is logged, where Unity's default SendMessage logs an error.
			Engine.Send(this, methodName, null);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.Find(o => o.active && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Transform parent { get; set; }
		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 TransformPoint(float x, float y, float z) { return position + TransformDirection(x, y, z); }
		public Vector3 TransformDirection(float x, float y, float z) { return rotation * new Vector3(x, y, z); }
		public void LookAt(Transform target, Vector3 worldUp) { rotation = Quaternion.LookRotation(target.position - position, worldUp); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
