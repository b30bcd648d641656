// Stand-in for the Unity engine: vectors and rotations (System.Numerics does the rotations), random numbers, time, input, physics rays, settings and the loop that runs a frame of the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using Num = System.Numerics;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Input
	{
		internal static string[] pressed = new string[0];

		public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
	}

	public static class RenderSettings
	{
		public static bool fog;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		// The nearest enabled collider that the ray meets within distance; one that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Num.Vector3 ray = Num.Vector3.Normalize(direction.numerics);
			foreach(GameObject g in GameObject.scene)
			{
				Collider collider = g.GetComponent<Collider>();
				if(collider == null || !collider.enabled)
				{
					continue;
				}
				Num.Vector3 toCentre = (collider.transform.position - origin).numerics;
				float along = Num.Vector3.Dot(toCentre, ray);
				float inside = collider.radius * collider.radius - (toCentre.LengthSquared() - along * along);
				float hit = along - MathF.Sqrt(inside);
				if(inside >= 0f && hit >= 0f && hit <= distance)
				{
					distance = hit;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		// The scene's objects are dropped and the level's time starts again.
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			GameObject.scene.Clear();
			Time.timeSinceLevelLoad = 0f;
		}

		// The host's part: one frame of the scene, with the buttons pressed in it.
		public static void RunFrame(float deltaTime, params string[] buttons)
		{
			Time.deltaTime = deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			Input.pressed = buttons;
			List<MonoBehaviour> scripts = GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			List<MonoBehaviour> starting = scripts.Where(s => !s.started).ToList();
			starting.ForEach(s => s.Call("Awake", null));
			foreach(MonoBehaviour script in starting)
			{
				script.started = true;
				// Start runs here even for a script whose enabled is false, and in the same frame
				// as its Awake. Unity calls Start only on an enabled script.
				script.Call("Start", null);
			}
			foreach(MonoBehaviour script in scripts.Where(s => s.enabled && GameObject.scene.Contains(s.gameObject)))
			{
				script.Call("Update", null);
			}
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public class SerializeField : Attribute
	{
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

		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 left => new Vector3(-1f, 0f, 0f);
		internal Num.Vector3 numerics => new Num.Vector3(x, y, z);
		internal static Vector3 From(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => -1f * a;
		public static Vector3 operator *(float d, Vector3 a) => new Vector3(d * a.x, d * a.y, d * a.z);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).numerics.Length();
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + Math.Clamp(t, 0f, 1f) * (b - a);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		internal Quaternion(Num.Quaternion q)
		{
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		Num.Quaternion numerics => new Num.Quaternion(x, y, z, w);
		public static Quaternion identity => new Quaternion(Num.Quaternion.Identity);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.numerics * b.numerics);
		public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(Num.Vector3.Transform(v.numerics, q.numerics));

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(Num.Quaternion.Lerp(a.numerics, b.numerics, Math.Clamp(t, 0f, 1f)));

		// Turns (0, 0, 1) to forward, and (0, 1, 0) as near to upwards as it can.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Num.Vector3 z = Num.Vector3.Normalize(forward.numerics);
			Num.Vector3 x = Num.Vector3.Cross(upwards.numerics, z);
			if(x.LengthSquared() < 1e-8f)
			{
				x = Num.Vector3.Cross(Num.Vector3.UnitX, z);
			}
			x = Num.Vector3.Normalize(x);
			Num.Vector3 y = Num.Vector3.Cross(z, x);
			return new Quaternion(Num.Quaternion.CreateFromRotationMatrix(new Num.Matrix4x4(x.X, x.Y, x.Z, 0f, y.X, y.Y, y.Z, 0f, z.X, z.Y, z.Z, 0f, 0f, 0f, 0f, 1f)));
		}

		internal static Quaternion Inverse(Quaternion q) => new Quaternion(Num.Quaternion.Inverse(q.numerics));
		internal static Quaternion AngleAxis(float degrees, Vector3 axis) => new Quaternion(Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis.numerics), degrees * MathF.PI / 180f));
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
	}

	public static class Mathf
	{
		public static float Sin(float f) => MathF.Sin(f);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>
		/// NextDouble stays below 1, so max itself never comes out. Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);

		// The top is left out.
		public static int Range(int min, int max) => generator.Next(min, max);

		/// <summary>
		/// Three random Euler angles do not spread rotations evenly, unlike Unity's
		/// Random.rotation, which is uniform.
		/// </summary>
		public static Quaternion rotation => new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(Range(0f, 2f * MathF.PI), Range(0f, 2f * MathF.PI), Range(0f, 2f * MathF.PI)));
	}
}
