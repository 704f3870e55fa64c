// A plain stand-in for the Unity engine, not Unity itself: the scene's objects and the frame loop that sends
// the scripts their messages. It renders nothing; Engine is the host's side: it gives each frame its input and
// hears what the frames logged and played.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		public static List<string> drawn = new List<string>();
		public static Action<string> report = delegate { };
		public static bool quit;
		internal static List<Object> destroying = new List<Object>();

		public static void Reset()
		{
			foreach (GameObject gameObject in scene)
				gameObject.destroyed = true;
			scene.Clear();
			destroying.Clear();
			quit = false;
			GUI.focus = new Rect();
			Input.mousePosition = Vector3.zero;
		}

		// One frame: Awake and Start where they are due, then Update and OnGUI, on the behaviours of active objects.
		public static void Frame(KeyCode key, int button, string typed)
		{
			Input.key = key;
			Input.button = button;
			Input.typed = typed;
			drawn.Clear();
			foreach (string message in new[] { "Awake", "Start", "Update", "OnGUI" })
			{
				foreach (GameObject gameObject in scene.ToArray())
				{
					foreach (Component component in gameObject.components.ToArray())
					{
						MonoBehaviour behaviour = component as MonoBehaviour;
						// Awake waits for the next frame here, while Unity calls it inside
						// Instantiate or AddComponent; also only the object's own activeSelf is
						// checked, so children of an inactive parent still run, unlike Unity.
						if (behaviour == null || !gameObject.activeSelf || (message == "Awake" ? behaviour.awoken : message == "Start" ? !behaviour.awoken || behaviour.started : !behaviour.started))
							continue;
						behaviour.awoken = true;
						behaviour.started |= message == "Start";
						Send(behaviour, message);
					}
				}
			}
			foreach (Object dead in destroying)
			{
				dead.destroyed = true;
				scene.Remove(dead as GameObject);
			}
			destroying.Clear();
		}

		static void Send(MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				if (method != null)
					method.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				report("exception in " + behaviour.GetType().Name + "." + message + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null || a.destroyed)
				return (object)b == null || b.destroyed;
			return (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return this == other as Object;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		// A copy of a GameObject, with its components' field values, at the given place.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.components.Clear();
			// Only this object's own components are copied, by shallow clone, so reference fields
			// stay shared and children are not duplicated, unlike Unity's Instantiate, which
			// copies the whole hierarchy.
			foreach (Component component in source.components)
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour)
					behaviour.awoken = behaviour.started = false;
				copy.components.Add(clone);
			}
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			Engine.destroying.Add(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform
		{
			get { return GetComponent<Transform>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return null;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public Light light
		{
			get { return GetComponent<Light>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return GetComponent<ParticleSystem>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
	}

	public class Transform : Component
	{
		public Transform parent;
		/// <summary>
		/// A plain world position that does not follow a moving parent, unlike Unity's Transform.
		/// </summary>
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;

		// Turns about the object's own axes, in degrees.
		public void Rotate(Vector3 eulerAngles)
		{
			rotation = Quaternion.Multiply(rotation, Quaternion.Euler(eulerAngles));
		}

		// A child by name, active or not.
		public Transform Find(string name)
		{
			foreach (GameObject child in Engine.scene)
				if (child.transform.parent == this && child.name == name)
					return child.transform;
			return null;
		}
	}

	public class AudioSource : Component
	{
		public void Play()
		{
			Engine.report("sound: " + gameObject.name + " plays");
		}

		public void Stop()
		{
			Engine.report("sound: " + gameObject.name + " stops");
		}
	}

	public class Light : Component
	{
		public bool enabled;
	}

	// Particles are drawn, not simulated: Stop has nothing to stop here.
	public class ParticleSystem : Component
	{
		public void Stop()
		{
		}
	}

	public static class Time
	{
		public static float deltaTime
		{
			// Fixed at 0.02 seconds per frame, where Unity reports the real time of the last
			// frame.
			get { return 0.02f; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.report("log: " + message);
		}

		// Editor-only in Unity: a game draws nothing.
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}

	public static class Application
	{
		public static void Quit()
		{
			Engine.quit = true;
		}
	}
}
