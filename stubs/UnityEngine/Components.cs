// Stand-in for Unity's built-in components and assets (UnityEngine) that the game's scripts use.
// No physics and no sound are simulated: a source prints what it plays.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public float volume { get; set; } = 1;
		public bool mute { get; set; }

		public void PlayOneShot(AudioClip clip)
		{
			Engine.Say("sound: " + clip.name + " volume " + volume.ToString("0.##", CultureInfo.InvariantCulture) + (mute ? " (muted)" : ""));
		}

		public void Play() { Engine.Say("audio: " + gameObject.name + " play" + (mute ? " (muted)" : "")); }
		public void Pause() { Engine.Say("audio: " + gameObject.name + " pause"); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool useGravity { get; set; }
	}

	public class PhysicMaterial : Object
	{
		public float bounciness { get; set; }
	}

	public class Collider : Component
	{
		PhysicMaterial own;
		public PhysicMaterial material { get { return own ?? (own = new PhysicMaterial()); } }
	}

	public class Collision
	{
		public Vector3 relativeVelocity { get; internal set; }
	}

	public class Animation : Component
	{
		internal List<string> queued = new List<string>();
		/// <summary>
		/// Only records the name for the tests to read; Unity's PlayQueued plays the clip once the
		/// current ones finish and returns an AnimationState.
		/// </summary>
		public void PlayQueued(string animation) { queued.Add(animation); }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
