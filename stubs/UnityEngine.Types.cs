// Stand-in for the Unity engine's value types, assets, log, settings and device queries, for a
// machine with no GPU and no screen.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Color {
		public float r, g, b, a;
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}
	}

	public static class Time {
		public static float deltaTime, time;
	}

	public enum LogType { Error, Log, Exception }

	public static class Debug {
		public static void Log (object message) {
			Write (message + "", "", LogType.Log);
		}

		public static void LogError (object message) {
			Write (message + "", "", LogType.Error);
		}

		public static void LogException (Exception exception) {
			Write (exception.GetType ().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
		}

		static void Write (string condition, string stackTrace, LogType type) {
			Console.WriteLine (type + ": " + condition);
			if (Application.logMessageReceived != null) {
				Application.logMessageReceived (condition, stackTrace, type);
			}
		}
	}

	public static class Application {
		public static Action<string, string, LogType> logMessageReceived;

		/// <summary>
		/// The game's version, set in the build file.
		/// </summary>
		public static string version { get { return typeof (Application).Assembly.GetName ().Version.ToString (3); } }

		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene ().name; } }
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object> ();

		public static bool HasKey (string key) {
			return values.ContainsKey (key);
		}

		public static void SetString (string key, string value) {
			values[key] = value;
		}

		public static void SetFloat (string key, float value) {
			values[key] = value;
		}

		public static float GetFloat (string key) {
			object value;
			return values.TryGetValue (key, out value) ? (float)value : 0;
		}

		public static void DeleteKey (string key) {
			values.Remove (key);
		}

		public static void DeleteAll () {
			values.Clear ();
		}
	}

	public class Shader : Object {
		public static Shader Find (string name) {
			// Any name gives a shader here, even a name that does not exist, whereas Unity returns
			// null for a shader it cannot find.
			return new Shader { name = name };
		}
	}

	public class Material : Object {
		public Shader shader;
		public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };

		public Material (Shader shader) {
			this.shader = shader;
		}

		public void SetColor (string propertyName, Color value) {
			if (propertyName == "_Color") {
				color = value;
			}
		}
	}

	public class Renderer : Component {
		public Material sharedMaterial;

		/// <summary>
		/// Returns the shared material itself, so a change made through material reaches every
		/// renderer sharing it. Unity instead copies the material for this renderer on first
		/// access.
		/// </summary>
		public Material material { get { return sharedMaterial; } }
	}

	public class AudioSource : Component {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}

	public class Collider : Component {
	}

	public enum AndroidActivityIndicatorStyle { InversedLarge }

	/// <summary>
	/// The device's native spinner; spinning tells whether it shows.
	/// </summary>
	public static class Handheld {
		public static bool spinning;

		public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle style) {
		}

		public static void StartActivityIndicator () {
			spinning = true;
		}

		public static void StopActivityIndicator () {
			spinning = false;
		}
	}

	public static class SystemInfo {
		/// <summary>
		/// Fixed at 0 and false here, unlike Unity, which reports the device's real values.
		/// </summary>
		public static int graphicsShaderLevel { get { return 0; } }
		public static bool graphicsMultiThreaded { get { return false; } }
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
		public int buildIndex;
	}

	public static class SceneManager {
		internal static Scene active;

		public static Scene GetActiveScene () {
			return active;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}

namespace UnityEngine.Advertisements {
}

namespace UnityEngine.Purchasing {
}
