// Stand-in for the Unity engine's parts, which are not rebuilt here: there is no renderer, sound or
// navigation mesh. Sounds, animations, particles and texts keep their state and show nothing; a collider
// is a sphere; the agent walks straight to its destination; the camera looks straight down.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public float radius = 0.5f;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public enum WrapMode { Once, Loop }

	public class AnimationClip : Object
	{
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public AnimationClip clip;
		public bool isPlaying;
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

		// With no art, a clip is made on first use of its name.
		public AnimationClip GetClip(string name)
		{
			AnimationClip c;
			if (!clips.TryGetValue(name, out c)) clips[name] = c = new AnimationClip { name = name };
			return c;
		}

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> ints = new Dictionary<string, int>();

		public void SetInteger(string name, int value)
		{
			ints[name] = value;
		}

		public int GetInteger(string name)
		{
			int value;
			ints.TryGetValue(name, out value);
			return value;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		Vector3 target;
		bool hasPath;

		public Vector3 destination
		{
			get { return target; }
			set
			{
				target = value;
				hasPath = true;
			}
		}

		void Update()
		{
			Vector3 way = target - transform.position;
			float left = way.magnitude - stoppingDistance;
			if (hasPath && left > 0) transform.position += Vector3.Normalize(way) * System.Math.Min(left, speed * Time.deltaTime);
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Object.FindObjectOfType<Camera>(false); }
		}

		// A screen of 800 x 480 points, a tenth of a unit each, centred below the camera.
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position + new Vector3((position.x - 400) / 10, 0, (position.y - 240) / 10), new Vector3(0, -1, 0));
		}
	}
}
