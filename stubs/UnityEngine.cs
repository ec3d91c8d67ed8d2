// Stand-in for the Unity engine's object model and player loop, which can't be had here: game
// objects, components, messages, coroutines and scenes, with Engine as the host's own handle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object obj) {
			return obj != null && !obj.destroyed;
		}

		/// <summary>
		/// Removes a component or a whole game object at the end of the frame, as the engine does.
		/// </summary>
		public static void Destroy (Object obj) {
			Engine.doomed.Add (obj);
		}

		public static Object[] FindObjectsOfType (Type type) {
			Component[] found = Engine.Live ().Where (c => type.IsInstanceOfType (c)).ToArray ();
			Object[] result = (Object[])Array.CreateInstance (type, found.Length);
			Array.Copy (found, result, found.Length);
			return result;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			Engine.Call (component, "Awake");
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Calls the named method on every component that has it; with none, logs an error.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			bool taken = false;
			foreach (Component component in components.ToArray ()) {
				taken |= Engine.Call (component, methodName, value);
			}
			if (!taken) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// Game objects here have no children, so this reaches the object's own components.
		/// </summary>
		public void BroadcastMessage (string methodName) {
			SendMessage (methodName);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public void BroadcastMessage (string methodName) {
			gameObject.BroadcastMessage (methodName);
		}
	}

	public enum Space { World, Self }

	public class Transform : Component {
		public Vector3 position;
		/// <summary>
		/// Turns add up angle by angle, which is exact for turns about one axis.
		/// </summary>
		public Vector3 eulerAngles;

		public void Rotate (Vector3 eulers, Space relativeTo) {
			eulerAngles = eulerAngles + eulers;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.Step (new Engine.Routine { owner = this, body = routine });
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The host's side of the engine: it loads scenes and plays frames.
	/// </summary>
	public static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> doomed = new List<Object> ();
		static List<Routine> routines = new List<Routine> ();
		static int frame;

		/// <summary>
		/// Removes the previous scene's objects and makes the named scene the active one.
		/// </summary>
		public static void LoadScene (string name, int buildIndex) {
			foreach (GameObject gameObject in objects.ToArray ()) {
				Remove (gameObject);
			}
			doomed.Clear ();
			routines.Clear ();
			SceneManager.active = new Scene { name = name, buildIndex = buildIndex };
		}

		/// <summary>
		/// Plays that many seconds of game time in frames of a thirtieth of a second.
		/// </summary>
		public static void Play (float seconds) {
			for (int played = 0; played < Math.Round (seconds * 30); played++) {
				Frame (1 / 30f);
			}
		}

		public static void Frame (float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour behaviour in Live ().OfType<MonoBehaviour> ().Where (b => !b.started)) {
				behaviour.started = true;
				Call (behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Live ().OfType<MonoBehaviour> ()) {
				Call (behaviour, "Update");
			}
			foreach (Routine routine in routines.ToArray ()) {
				routines.Remove (routine);
				if (routine.owner && frame > routine.frame && Time.time >= routine.resumeAt) {
					Step (routine);
				} else if (routine.owner) {
					routines.Add (routine);
				}
			}
			doomed.ForEach (o => Remove (o));
			doomed.Clear ();
		}

		/// <summary>
		/// Components of active objects that are neither destroyed nor on their way out.
		/// </summary>
		internal static Component[] Live () {
			return objects.Where (o => o.activeSelf && !doomed.Contains (o))
				.SelectMany (o => o.components).Where (c => !c.destroyed && !doomed.Contains (c)).ToArray ();
		}

		static void Remove (Object obj) {
			obj.destroyed = true;
			GameObject gameObject = obj as GameObject;
			if (gameObject != null) {
				objects.Remove (gameObject);
				gameObject.components.ForEach (c => c.destroyed = true);
			} else {
				((Component)obj).gameObject.components.Remove ((Component)obj);
			}
		}

		/// <summary>
		/// Runs a coroutine up to its next yield; it resumes after that many seconds or next frame.
		/// </summary>
		internal static void Step (Routine routine) {
			try {
				if (!routine.body.MoveNext ()) {
					return;
				}
			} catch (Exception e) {
				Debug.LogException (e);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = frame;
			routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
			routines.Add (routine);
		}

		/// <summary>
		/// Calls a script's method by name, as the engine does; what it throws is logged.
		/// </summary>
		internal static bool Call (Component component, string methodName, object value = null) {
			MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) {
				return false;
			}
			try {
				method.Invoke (component, method.GetParameters ().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			}
			return true;
		}
	}
}
