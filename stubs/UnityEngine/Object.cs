// Stand-in for the Unity engine, not Unity's code: the objects, components and messages that the
// scripts in src/ call, under their Unity 4 names. Engine.cs runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public bool destroyed;

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }

		// As in the engine, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : (object)a == (object)b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public virtual Object Clone() { return (Object)MemberwiseClone(); }

		// Clones the whole hierarchy and points the references inside it at the clones.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Engine.Copy(original as GameObject ?? ((Component)original).gameObject, null, map);
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.ContainsKey(o))
							f.SetValue(c, map[o]);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awake(copy.Tree());
			return map[original];
		}

		/// <summary>
		/// Only a GameObject is destroyed; a component passed in is ignored. Unity removes that
		/// component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if (obj is GameObject go && !go.destroyed)
				Engine.destroys.Add((go, Engine.frame + Engine.Frames(t)));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			foreach (var go in ((GameObject)target).Tree())
				go.kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		public bool kept;
		public List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public bool activeInHierarchy { get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void Attach(params Component[] parts)
		{
			foreach (var c in parts) {
				c.gameObject = this;
				components.Add(c);
			}
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
		}

		public static GameObject FindWithTag(string tag) { return Engine.scene.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }
		public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value) { Engine.Send(gameObject, methodName, value); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		public Transform parentTransform;
		public List<Transform> children = new List<Transform>();

		// A child's position moves with its parent.
		public Vector3 position
		{
			// Parent rotation and scale are ignored. In Unity, a child's world position also turns
			// and scales with its parent.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set {
				var p = position;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
			}
		}

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}

	public class MonoBehaviour : Component
	{
		public bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void CancelInvoke() { Engine.calls.RemoveAll(c => c.owner == this); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.calls.Add(new Engine.Call { owner = this, method = methodName, due = Engine.frame + Engine.Frames(time), rate = Engine.Frames(repeatRate) });
		}

		// Calls a message by name; one that returns IEnumerator runs as a coroutine.
		public void Receive(string message, params object[] args)
		{
			// A message that no method answers is dropped silently, and exceptions are printed
			// rather than rethrown. Unity's SendMessage by default logs an error when no receiver
			// is found.
			var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				if (m != null && m.Invoke(this, args) is IEnumerator routine)
					StartCoroutine(routine);
			} catch (TargetInvocationException e) {
				Engine.Report(this, message, e.InnerException);
			}
		}
	}
}
