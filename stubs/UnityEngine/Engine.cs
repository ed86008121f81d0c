// Stand-in for the Unity engine, not Unity's code: the frame loop that the engine runs for the
// scripts (messages, coroutines, invokes, destroys, box contacts, level loads). The start drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public class Call { public MonoBehaviour owner; public string method; public int due; public int rate; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public int due; }

		public const float step = 0.02f;
		public static int frame;
		public static int request = -1;
		public static List<(string name, Action build)> levels;
		public static List<GameObject> scene = new List<GameObject>();
		public static List<Call> calls = new List<Call>();
		public static List<(GameObject go, int due)> destroys = new List<(GameObject, int)>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		public static int Frames(float seconds) { return (int)Math.Ceiling(seconds / step - 0.001f); }

		// Starts a new run at level 0, with nothing left of an earlier one.
		public static void Start(params (string, Action)[] buildLevels)
		{
			foreach (var go in scene.ToList())
				DestroyNow(go);
			levels = buildLevels.ToList();
			frame = 0;
			request = -1;
			destroys.Clear();
			Input.axes.Clear();
			Input.pressed.Clear();
			Load(0, false);
		}

		// Takes an object built for the level out of the scene, as a template.
		public static GameObject Prefab(GameObject go)
		{
			foreach (var g in go.Tree())
				scene.Remove(g);
			return go;
		}

		public static void Frame()
		{
			frame++;
			Input.up = Input.pressed;
			Input.pressed = new HashSet<string>();
			Starts();
			// Here FixedUpdate runs exactly once per frame, and bodies move by velocity alone,
			// with no gravity or drag. In Unity, FixedUpdate may run zero or several times per
			// frame, and a non-kinematic Rigidbody falls under gravity by default.
			Broadcast("FixedUpdate");
			foreach (var go in scene.ToList()) {
				var body = go.rigidbody;
				if (go.activeInHierarchy && body != null && !body.isKinematic)
					go.transform.position += body.velocity * step;
			}
			Contacts();
			Starts();
			Broadcast("Update");
			foreach (var r in routines.ToList())
				if (r.due <= frame) {
					routines.Remove(r);
					Resume(r.owner, r.body);
				}
			foreach (var c in calls.ToList())
				if (c.due <= frame) {
					c.due += c.rate;
					if (c.rate == 0)
						calls.Remove(c);
					c.owner.Receive(c.method);
				}
			foreach (var d in destroys.ToList())
				if (d.due <= frame) {
					destroys.Remove(d);
					DestroyNow(d.go);
				}
			if (request >= 0) {
				var level = request;
				request = -1;
				Load(level, true);
			}
		}

		static void Load(int level, bool sendLoaded)
		{
			foreach (var go in scene.ToList())
				if (!go.kept)
					DestroyNow(go);
			Application.loadedLevel = level;
			int from = scene.Count;
			levels[level].build();
			Console.WriteLine("level " + level + " " + levels[level].name);
			Awake(scene.Skip(from));
			if (sendLoaded)
				Broadcast("OnLevelWasLoaded", level);
		}

		public static void Awake(IEnumerable<GameObject> objects)
		{
			foreach (var go in objects.ToList())
				if (go.activeInHierarchy)
					foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) {
						b.Receive("Awake");
						b.Receive("Main");
					}
		}

		static void Starts()
		{
			foreach (var go in scene.ToList())
				foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
					if (go.activeInHierarchy && !b.started) {
						b.started = true;
						b.Receive("Start");
					}
		}

		static void Broadcast(string message, params object[] args)
		{
			foreach (var go in scene.ToList())
				if (go.activeInHierarchy)
					Send(go, message, args);
		}

		public static void Send(GameObject go, string message, params object[] args)
		{
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
				b.Receive(message, args);
		}

		public static void Resume(MonoBehaviour owner, IEnumerator body)
		{
			try {
				if (owner.destroyed || !body.MoveNext())
					return;
				var wait = body.Current as WaitForSeconds;
				// A WaitForSeconds resumes after its time rounded up to whole 0.02 s frames, at
				// least one frame. Unity compares elapsed time instead.
				routines.Add(new Routine { owner = owner, body = body, due = frame + (wait == null ? 1 : Math.Max(1, Frames(wait.seconds))) });
			} catch (Exception e) {
				Report(owner, "coroutine", e);
			}
		}

		public static void Report(MonoBehaviour b, string message, Exception e)
		{
			Console.WriteLine("error in " + b.GetType().Name + "." + message + ": " + e.GetType().Name + ": " + e.Message);
		}

		public static GameObject Copy(GameObject go, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = (GameObject)(map[go] = go.Clone());
			copy.components = go.components.Select(c => (Component)(map[c] = c.Clone())).ToList();
			copy.transform.children = new List<Transform>();
			copy.transform.parentTransform = parent;
			if (parent != null)
				parent.children.Add(copy.transform);
			scene.Add(copy);
			foreach (var t in go.transform.children)
				Copy(t.gameObject, copy.transform, map);
			return copy;
		}

		static void DestroyNow(GameObject go)
		{
			foreach (var g in go.Tree().ToList())
				if (!g.destroyed) {
					Send(g, "OnDestroy");
					g.destroyed = true;
					g.components.ForEach(c => c.destroyed = true);
					scene.Remove(g);
				}
			routines.RemoveAll(r => r.owner.destroyed);
			calls.RemoveAll(c => c.owner.destroyed);
			touching.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
		}

		// Objects with a Collider touch where their boxes overlap and one has a Rigidbody.
		static void Contacts()
		{
			var bodies = scene.Where(g => g.activeInHierarchy && g.GetComponent<Collider>() != null)
				.Select(g => (go: g, at: g.transform.position, size: g.transform.localScale, body: g.rigidbody != null, effect: g.GetComponent<ParticleSystem>() != null)).ToList();
			for (int i = 0; i < bodies.Count; i++)
				for (int j = i + 1; j < bodies.Count; j++) {
					var a = bodies[i];
					var b = bodies[j];
					Vector3 d = a.at - b.at, reach = (a.size + b.size) * 0.5f;
					// A contact here is an overlap of axis-aligned boxes sized by localScale,
					// ignoring rotation, tested once per frame after the move. Unity uses each
					// collider's own shape.
					bool touch = (a.body || b.body) && Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
					if (touch ? !touching.Add((a.go, b.go)) : !touching.Remove((a.go, b.go)))
						continue;
					if (a.effect || b.effect) {
						if (touch)
							Send(a.effect ? b.go : a.go, "OnParticleCollision", a.effect ? a.go : b.go);
					} else {
						Send(a.go, touch ? "OnCollisionEnter" : "OnCollisionExit", new Collision { gameObject = b.go });
						Send(b.go, touch ? "OnCollisionEnter" : "OnCollisionExit", new Collision { gameObject = a.go });
					}
				}
		}
	}
}
