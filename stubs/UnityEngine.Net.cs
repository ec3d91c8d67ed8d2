// Stand-in for the Unity engine's WWW download, its Java bridge (answering for a stand-in Android
// device, whose installed packages the host names) and its Social front to a sign-in platform.
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	/// <summary>
	/// A real HTTP GET, done when made; it honours the standard http_proxy setting.
	/// </summary>
	public class WWW {
		static HttpClient client = new HttpClient ();
		public string text, error;

		public WWW (string url) {
			try {
				text = client.GetStringAsync (url).GetAwaiter ().GetResult ();
			} catch (HttpRequestException e) {
				error = e.Message;
			}
		}
	}

	public class AndroidJavaObject {
		public static List<string> installedPackages = new List<string> ();

		public AndroidJavaObject (string className) {
		}

		/// <summary>
		/// The PackageManager answers a launch intent only for an installed package.
		/// </summary>
		public T Call<T> (string methodName, params object[] args) {
			bool answers = methodName == "getPackageManager"
				|| methodName == "getLaunchIntentForPackage" && installedPackages.Contains ((string)args[0]);
			return (T)(object)(answers ? new AndroidJavaObject (methodName) : null);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) {
		}

		public T GetStatic<T> (string fieldName) {
			return (T)(object)new AndroidJavaObject (fieldName);
		}
	}

	public static class Social {
		public static ISocialPlatform Active;

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore (long score, string board, Action<bool> callback) {
			Active.ReportScore (score, board, callback);
		}

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			Active.ReportProgress (achievementID, progress, callback);
		}

		public static void ShowLeaderboardUI () {
			Active.ShowLeaderboardUI ();
		}

		public static void ShowAchievementsUI () {
			Active.ShowAchievementsUI ();
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
		void ReportProgress (string achievementID, double progress, Action<bool> callback);
		void ShowLeaderboardUI ();
		void ShowAchievementsUI ();
	}
}
