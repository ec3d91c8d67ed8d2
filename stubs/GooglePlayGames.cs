// Stand-in for the Google Play Games plug-in, a sign-in service that is not rebuilt: it signs the
// player in on the spot unless the host has set cancelSignIn, and keeps what is reported.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static PlayGamesPlatform Instance = new PlayGamesPlatform ();

		public bool cancelSignIn;
		public Dictionary<string, long> scores = new Dictionary<string, long> ();
		public Dictionary<string, double> progress = new Dictionary<string, double> ();

		public static void Activate () {
			UnityEngine.Social.Active = Instance;
		}

		public bool authenticated { get; private set; }

		public ILocalUser localUser { get { return this; } }

		public void Authenticate (Action<bool> callback) {
			authenticated = !cancelSignIn;
			callback (authenticated);
		}

		public void SignOut () {
			authenticated = false;
		}

		/// <summary>
		/// Keeps the board's best score, only while signed in.
		/// </summary>
		public void ReportScore (long score, string board, Action<bool> callback) {
			if (authenticated) {
				long best;
				scores[board] = scores.TryGetValue (board, out best) ? Math.Max (best, score) : score;
			}
			callback (authenticated);
		}

		public void ReportProgress (string achievementID, double value, Action<bool> callback) {
			if (authenticated) {
				progress[achievementID] = value;
			}
			callback (authenticated);
		}

		public void ShowLeaderboardUI () {
			foreach (KeyValuePair<string, long> entry in scores) {
				Console.WriteLine ("Play Games leaderboard " + entry.Key + ": " + entry.Value);
			}
		}

		public void ShowAchievementsUI () {
			foreach (KeyValuePair<string, double> entry in progress) {
				Console.WriteLine ("Play Games achievement " + entry.Key + ": " + entry.Value + "%");
			}
		}
	}
}

namespace GooglePlayGames.BasicApi {
}
