// Stand-in for the Unity engine, not Unity's code: the values, components and services that the
// scripts in src/ call. No rendering, no sound output, no real physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 down = new Vector3(0, -1, 0);

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }

		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	// Holds only the direction that it looks along.
	public struct Quaternion
	{
		public Vector3 forward;

		public static readonly Quaternion identity = LookRotation(new Vector3(0, 0, 1));
		public static Quaternion LookRotation(Vector3 forward) { return new Quaternion { forward = forward }; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static readonly Color blue = new Color(0, 0, 1, 1);
		public static readonly Color white = new Color(1, 1, 1, 1);
		public static readonly Color black = new Color(0, 0, 0, 1);
		public static readonly Color red = new Color(1, 0, 0, 1);

		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public static class Random
	{
		public static System.Random source = new System.Random();

		// The maximum is left out.
		public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
		public static float value { get { return (float)source.NextDouble(); } }
	}

	public static class Time
	{
		public static float time { get { return Engine.frame * Engine.step; } }
		/// <summary>
		/// Always the fixed 0.02 s. In Unity, deltaTime is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return Engine.step; } }
	}

	// The start sets the axes and presses the buttons.
	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> pressed = new HashSet<string>();
		public static HashSet<string> up = new HashSet<string>();

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0; }
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }
	}

	public static class Application
	{
		public static int loadedLevel;

		// The level loads at the end of the frame.
		public static void LoadLevel(string name)
		{
			Engine.request = Engine.levels.FindIndex(l => l.name == name);
			// An unknown name throws here. Unity logs an error and loads nothing.
			if (Engine.request < 0)
				throw new ArgumentException("level " + name + " is not in the build");
		}
	}

	// Kept in a file, so that they last from one run to the next.
	public static class PlayerPrefs
	{
		public static string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Read()
		{
			// Every call rereads the whole file, and each line must be key=int. Unity keeps prefs
			// in platform storage and also stores floats and strings.
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt(string key) { return Read().TryGetValue(key, out var v) ? v : 0; }

		public static void SetInt(string key, int value)
		{
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum ForceMode { Force, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		public void MovePosition(Vector3 position) { transform.position = position; }
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += mode == ForceMode.VelocityChange ? force : force * Engine.step; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	// Each renderer has its own material.
	public class Renderer : Component
	{
		public Material material = new Material { name = "Default" };

		public override Object Clone()
		{
			var copy = (Renderer)base.Clone();
			copy.material = (Material)material.Clone();
			return copy;
		}
	}

	public class Collider : Component { }
	public class ParticleSystem : Component { }
	public class AudioClip : Object { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioSource : Component
	{
		public void Play() { }
		public void Stop() { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class Collision
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
	}
}
