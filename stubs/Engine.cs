// A plain stand-in for the game engine (namespaces UnityEngine and UnityEngine.UI), which does not
// run here and which no registry serves. It holds only the members that the scripts, the example
// and the tests call, and Host, the few controls with which a host program does the engine's part.
// No rendering, no physics response, no audio output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static void Destroy(Object obj, float t = 0f) => Host.destroys.Add((obj, Time.time + t));

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, only a GameObject can be copied, its children are not copied, and each
			// component is a shallow member-wise copy.
			GameObject source = (GameObject)original, copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.SetActive(source.activeSelf);
			foreach (Component c in source.components.Skip(1))
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object =>
			GameObject.scene.Where(g => g.Live).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform => (Transform)components[0];
		internal bool Live => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.Live);

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		/// <summary>
		/// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's scripts,
		/// which this stub never does.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.Live && g.tag == tag);
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		Transform up;
		readonly List<Transform> children = new List<Transform>();

		// Like the engine, a new parent keeps the world position and rotation.
		public Transform parent
		{
			get => up;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => up == null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up == null ? value : up.rotation.Inverse() * (value - up.position);
		}

		public Quaternion rotation
		{
			get => up == null ? localRotation : up.rotation * localRotation;
			set => localRotation = up == null ? value : up.rotation.Inverse() * value;
		}

		public Transform GetChild(int index) => children[index];
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 forward = new Vector3(0, 0, 1);
		internal float magnitude => (float)Math.Sqrt(Dot(this, this));
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 gap = target - current;
			return gap.magnitude <= maxDistanceDelta ? target : current + gap.normalized * maxDistanceDelta;
		}

		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion
	{
		internal float x, y, z, w;

		internal Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);
		internal Quaternion Inverse() => new Quaternion(-x, -y, -z, w);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * q.Inverse();
			return new Vector3(r.x, r.y, r.z);
		}

		// Degrees; the engine turns about z, then x, then y.
		internal static Quaternion Euler(float x, float y, float z)
		{
			Func<float, float> h = d => d * (float)Math.PI / 360;
			Quaternion qx = new Quaternion((float)Math.Sin(h(x)), 0, 0, (float)Math.Cos(h(x)));
			Quaternion qy = new Quaternion(0, (float)Math.Sin(h(y)), 0, (float)Math.Cos(h(y)));
			Quaternion qz = new Quaternion(0, 0, (float)Math.Sin(h(z)), (float)Math.Cos(h(z)));
			return qy * qx * qz;
		}

		// Faces forward with the world's up kept up; a zero direction gives identity, as in the engine.
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			if (f.magnitude == 0)
				return identity;
			double yaw = Math.Atan2(f.x, f.z), pitch = -Math.Asin(Math.Max(-1, Math.Min(1, f.y)));
			return Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Lerp(0, 1, t);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			Quaternion q = new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Max(0, Math.Min(1, t));
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
	}

	// Kept between runs in a plain text file in the working folder, as the engine keeps them between plays.
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;

		/// <summary>
		/// The whole file is rewritten on every SetInt, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
		}

		internal static void Clear()
		{
			values = new Dictionary<string, int>();
			File.Delete(FileName);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Serves only prefabs given to Host.AddPrefab, keyed by object name; Unity loads assets
		/// from Resources folders by path.
		/// </summary>
		public static Object Load(string path) => Host.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) => Host.pendingLevel = index;
	}

	public class SerializeField : Attribute
	{
	}

	// The collider's box, centred on its object, sized by size and not turned with it.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class BoxCollider : Collider
	{
	}

	// Stands on a floor at y = 0.
	public class CharacterController : Collider
	{
		/// <summary>
		/// Unlike Unity, the move ignores all other colliders and only keeps y at or above the
		/// floor: a motion of -0.3 in y from y = 0 ends at y = 0.
		/// </summary>
		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			p.y = Math.Max(0, p.y);
			transform.position = p;
		}
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Both do nothing here; Unity sets the named parameter on the animator.
		/// </summary>
		public void SetBool(string name, bool value)
		{
		}

		public void SetTrigger(string name)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		/// <summary>
		/// Prints the clip's name instead of playing it, and volume is not used.
		/// </summary>
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("(sound: " + clip?.name + ")");
	}

	// Host controls: a frame of the engine's loop, scene loading, prefabs and saved prefs.
	public static class Host
	{
		public const float Frame = 0.02f;
		public static readonly Dictionary<int, Action> Levels = new Dictionary<int, Action>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static int? pendingLevel;

		public static void ClearPrefs() => PlayerPrefs.Clear();

		// Takes a prefab out of the scene and serves it to Resources.Load under its name.
		public static void AddPrefab(GameObject prefab)
		{
			GameObject.scene.Remove(prefab);
			prefabs[prefab.name] = prefab;
		}

		public static void Load(int level)
		{
			GameObject.scene.ToList().ForEach(Kill);
			invokes.Clear();
			destroys.Clear();
			touching.Clear();
			prefabs.Clear();
			Application.loadedLevel = level;
			Levels[level]();
		}

		public static void Step()
		{
			Time.deltaTime = Frame * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> all = GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in all.Where(b => !b.awoken && b.gameObject.Live))
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			foreach (MonoBehaviour b in all)
				if (Runs(b) && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			// FixedUpdate runs once per frame with the same deltaTime, and trigger and collision
			// messages come only after Update; Unity sends them in its physics step, after
			// FixedUpdate and before Update.
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in all)
					if (Runs(b))
						Send(b, message);
			foreach (var call in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(call);
				if (call.target)
					Send(call.target, call.method);
			}
			Physics();
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
			{
				destroys.Remove(d);
				if (d.target)
					Kill(d.target);
			}
			if (pendingLevel is int level)
			{
				pendingLevel = null;
				Load(level);
			}
		}

		// Calls a method by name, private ones too, as the engine sends its messages.
		public static void Send(object target, string method, params object[] args) =>
			target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length)
				?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

		static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.Live;

		static void Kill(Object target)
		{
			target.destroyed = true;
			if (target is Component c)
				c.gameObject.components.Remove(c);
			else if (target is GameObject g)
			{
				GameObject.scene.Remove(g);
				g.components.ForEach(k => k.destroyed = true);
				GameObject.scene.Where(o => o.transform.parent == g.transform).ToList().ForEach(Kill);
			}
		}

		// Trigger Enter/Stay/Exit and collision Enter from overlaps of the enabled colliders on active objects.
		static void Physics()
		{
			// Unity sends these only when one of the two has a Rigidbody, and also sends
			// OnCollisionStay and OnCollisionExit; here no Rigidbody is needed and collisions get
			// only Enter.
			List<Collider> live = GameObject.scene.Where(g => g.Live).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
					if (live[i].gameObject != live[j].gameObject && Overlap(live[i], live[j]))
						now.Add((live[i], live[j]));
			foreach (var pair in now)
			{
				if (pair.Item1.isTrigger || pair.Item2.isTrigger)
					Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter", c => c);
				else if (!touching.Contains(pair))
					Tell(pair, "OnCollisionEnter", c => new Collision { collider = c });
			}
			foreach (var pair in touching)
				if (!now.Contains(pair) && live.Contains(pair.Item1) && live.Contains(pair.Item2) && (pair.Item1.isTrigger || pair.Item2.isTrigger))
					Tell(pair, "OnTriggerExit", c => c);
			touching = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position, s = a.size + b.size;
			return Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z;
		}

		// Sends the message to every script on each of the two objects, with the other's collider.
		static void Tell((Collider, Collider) pair, string message, Func<Collider, object> arg)
		{
			foreach (var (self, other) in new[] { pair, (pair.Item2, pair.Item1) })
				foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
					Send(b, message, arg(other));
		}
	}
}

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		/// <summary>
		/// A plain field: Unity's Slider clamps value to minValue..maxValue, 0 to 1 by default,
		/// while here 100 stays 100.
		/// </summary>
		public float value;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}
