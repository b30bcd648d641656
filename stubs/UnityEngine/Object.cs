// Stand-in for the Unity engine: the scene's objects and their components, written from what the game's scripts call; they hold their state, nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// A copy of the original's GameObject, its components and children, placed in the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy(((Component)original).gameObject, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy.components.First(original.GetType().IsInstanceOfType);
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach(Component component in original.components.Skip(1))
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if(clone is MonoBehaviour script)
				{
					// The clone's Awake and Start wait for the next RunFrame, whereas Unity runs
					// Awake inside Instantiate for an active object.
					script.started = false;
				}
				copy.components.Add(clone);
			}
			foreach(Transform child in original.transform.children)
			{
				Copy(child.gameObject, copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Light light => GetComponent<Light>();
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Calls a message of the script, private ones too, as the engine does.
		internal void Call(string message, object[] args)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null)
			{
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
			}
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string name;
		public string tag = "Untagged";
		public Transform transform => (Transform)components[0];

		public GameObject(string name)
		{
			this.name = name;
			Add(new Transform());
			scene.Add(this);
		}

		Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		public Component AddComponent(string className) => Add((Component)Activator.CreateInstance(Type.GetType("UnityEngine." + className)));
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name);

		public void SendMessage(string methodName, object value)
		{
			// If no script has the method, nothing happens and no error is raised. Unity's
			// SendMessage by default logs an error when there is no receiver.
			foreach(MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
			{
				script.Call(methodName, new[] { value });
			}
		}
	}

	// A child follows its parent: position and rotation are world values, kept as local ones.
	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward => rotation * new Vector3(0f, 0f, 1f);
		/// <summary>
		/// Only a direct child's name matches, while Unity's Find also takes paths such as "a/b".
		/// </summary>
		public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
		public Transform GetChild(int index) => children[index];
		public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
	}

	public class Renderer : Behaviour
	{
		public Material[] materials = new Material[0];
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Material : Object
	{
		public int renderQueue;
	}

	// Seen by Physics.Raycast as a sphere of radius around its position.
	public class Collider : Behaviour
	{
		public float radius = 0.5f;
	}

	public class Light : Behaviour
	{
		public float range = 10f;
	}

	public class Camera : Behaviour
	{
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		float level = 1f;
		public AudioClip clip;
		public bool loop;
		public float time;
		public bool isPlaying;
		public float volume { get { return level; } set { level = Math.Clamp(value, 0f, 1f); } }

		/// <summary>
		/// isPlaying stays true past the clip's end. Unity's turns false once a clip that does not
		/// loop has finished.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	// The animation controller: a trigger moves to the state of that name, Play to any state.
	public class Animator : Behaviour
	{
		string state = "";

		/// <summary>
		/// The state changes at once. In Unity a trigger moves the state only through the
		/// controller's transitions on a later update.
		/// </summary>
		public void SetTrigger(string name) => state = name;
		public void Play(string stateName) => state = stateName;
		/// <summary>
		/// layerIndex is ignored here, while Unity reads that layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) => state == name;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}
}
