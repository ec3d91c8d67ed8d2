/*
 * Signs the player into Google Play Games and pushes locally stored bests and unlocks to it.
 * Start, in the scene at build index 0 only, activates the platform and tries a silent sign-in
 * when the GPGS_OK PlayerPrefs key records an earlier success. The leaderboard and achievement
 * buttons sign in interactively when needed, then sync all three scores and four achievements
 * before opening the matching UI. mWaitingForAuth is shared by the three sign-in paths so that a
 * new Authenticate call is not started while one is outstanding.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SceneManagement;


public class GPautentication : MonoBehaviour {

	/// <summary>
	/// Set just before an Authenticate call and cleared in its callback; while set, the sign-in
	/// paths return early.
	/// </summary>
	bool mWaitingForAuth = false;

	public float scoreUpdate,
	distanceUpdate;

	/// <summary>
	/// Points at the most recently awakened instance, and other scripts reach the component through
	/// it.
	/// </summary>
	public static GPautentication Instance;



	int currentLevelGP;
	bool stopReporting = false, stopAuthentication = false;
	bool successAuth, failedAuth;

	void Awake () {
		Instance = this;
	}

	void Start () {
		
		currentLevelGP = SceneManager.GetActiveScene().buildIndex;

		// Activation and the silent sign-in happen only in the first scene of the build; in any
		// other scene Start does neither.
		if ( currentLevelGP == 0) {
			PlayGamesPlatform.Activate ();
			if (PlayerPrefs.HasKey ("GPGS_OK")) {
				// Only attempt if needed.
				if (mWaitingForAuth) {
					return;
				}
				if (!Social.localUser.authenticated) {
					mWaitingForAuth = true;

					// Attempt in the background.
					Social.localUser.Authenticate((bool success) => {
						// The outcome is not checked here: a failed silent sign-in leaves GPGS_OK
						// set, and the buttons sign in interactively while not signed in.
						mWaitingForAuth = false;
					});
				}
			}
		}
	}

	/// <summary>
	/// Shows the large inverted Android spinner and yields one frame; the button paths stop it once
	/// sign-in finishes or the UI is about to open.
	/// </summary>
	IEnumerator StartActivityIndicator () {
		// Perform actions to make the progress spinner to show/start
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedLarge);
		Handheld.StartActivityIndicator();
		yield return null;
	}

	public void LeaderboardsButton () {
		StartCoroutine (StartActivityIndicator ()); 

		// With no earlier sign-in recorded, or when the silent one failed, an interactive sign-in
		// runs first, then everything is synced and the leaderboard opens.
		if (!PlayerPrefs.HasKey ("GPGS_OK") || !Social.localUser.authenticated) {
			
			if (mWaitingForAuth) {
				return;
			}
			if (!Social.localUser.authenticated) {
				mWaitingForAuth = true;
				// Attempt in the background.
				Social.localUser.Authenticate((bool success) => {
					if (success) {
						mWaitingForAuth = false;
						// GPGS_OK makes later menu visits sign in silently and, once signed in, skip this path.
						PlayerPrefs.SetString("GPGS_OK", "Authenticated");
						LeaderboardsUpdate();
						AchievementsUpdate();

						Handheld.StopActivityIndicator();
						ShowLeaderboards();

						if (GoogleAnalyticsV4.instance) {
							GoogleAnalyticsV4.instance.LogScreen ("BCR - GPGS Success");
						}
						
					} else {
						Handheld.StopActivityIndicator();
						mWaitingForAuth = false;
						if (GoogleAnalyticsV4.instance) {
							GoogleAnalyticsV4.instance.LogScreen ("BCR - GPGS Failed");
						}
					}
				});
			}
		} else if (PlayerPrefs.HasKey ("GPGS_OK")){

			// Signed in with a recorded sign-in: only the scores are resynced here, not the
			// achievements, before the leaderboard opens.
			Handheld.StopActivityIndicator();
			LeaderboardsUpdate ();
			ShowLeaderboards();


		}
	}

	/// <summary>
	/// Follows LeaderboardsButton step for step but ends at the achievements UI, and on the
	/// already-signed-in path it resyncs achievements only.
	/// </summary>
	public void AchievementsButton () {
		StartCoroutine (StartActivityIndicator ()); 

		if (!PlayerPrefs.HasKey ("GPGS_OK") || !Social.localUser.authenticated) {

			if (mWaitingForAuth) {
				return;
			}
			if (!Social.localUser.authenticated) {
				mWaitingForAuth = true;
				// Attempt in the background.
				Social.localUser.Authenticate((bool success) => {
					if (success) {
						mWaitingForAuth = false;
						PlayerPrefs.SetString("GPGS_OK", "Authenticated");
						LeaderboardsUpdate();
						AchievementsUpdate();

						Handheld.StopActivityIndicator();
						ShowAchievements();

						if (GoogleAnalyticsV4.instance) {
							GoogleAnalyticsV4.instance.LogScreen ("BCR - GPGS Success");
						}
					} else {
						Handheld.StopActivityIndicator();
						mWaitingForAuth = false;
						if (GoogleAnalyticsV4.instance) {
							GoogleAnalyticsV4.instance.LogScreen ("BCR - GPGS Failed");
						}
					}
				});
			}
		} else if (PlayerPrefs.HasKey ("GPGS_OK")) {
			
			Handheld.StopActivityIndicator();
			AchievementsUpdate ();
			ShowAchievements();

		}

	}

	public void SignOut () {
		// Deleting GPGS_OK stops Start's silent sign-in on later launches and sends both buttons
		// back through interactive sign-in.
		PlayGamesPlatform.Instance.SignOut();
		PlayerPrefs.DeleteKey ("GPGS_OK");
	}




	/// <summary>
	/// Each reporter checks the sign-in itself and does nothing while signed out.
	/// </summary>
	void LeaderboardsUpdate () {
		UpdateLeaderboardsEndLevel ();
		UpdateLeaderboardsEndDemoLevel ();
		UpdateLeaderboardsEndLevel_distance ();
	}
	/// <summary>
	/// Every unlock flag stored in PlayerPrefs is reported as a full unlock, so achievements earned
	/// while signed out reach the service at the next sync.
	/// </summary>
	void AchievementsUpdate () {
		if (PlayerPrefs.HasKey ("UnlockedWheelie")) {
			GP_Wheelie_Unlocked ();
		}

		if (PlayerPrefs.HasKey ("UnlockedHandbrake")) {
			GP_Handbrake_Unlocked ();
		}

		if (PlayerPrefs.HasKey ("SuperbikeUnlocked")) {
			GP_Superbike_Unlocked ();
		}

		if (PlayerPrefs.HasKey ("PoliceUnlocked")) {
			GP_Police_Unlocked ();
		}
	}

	public void ShowLeaderboards () {
		Social.ShowLeaderboardUI ();
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BCR - Leaderboards");
		}
	}

	public void ShowAchievements () {
		Social.ShowAchievementsUI ();
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BCR - Achievements");
		}
	}

	public void UpdateLeaderboardsEndLevel () {
		if (Social.localUser.authenticated) {
			// Reads the saved best (0 when the key is absent) and truncates it toward zero, so
			// 1520.9 is reported as 1520.
			scoreUpdate = PlayerPrefs.GetFloat ("bestScore");

			int scoreToUnlock = (int)scoreUpdate; 

			// publish score to leaderboard:
			Social.ReportScore(scoreToUnlock, "LEADERBOARD_ID_SCORE", (bool success) => {
			});
		}
	}

	public void UpdateLeaderboardsEndLevel_distance () {
		if (Social.localUser.authenticated) {
			distanceUpdate = PlayerPrefs.GetFloat ("bestDistance");
			// Distance is scaled by 100 before truncation to keep two decimals: 12.345 becomes
			// 1234.5, then 1234.
			float distanceToUnlock = distanceUpdate * 100;
			int scoreToUnlock = (int)distanceToUnlock; 

			// publish score to leaderboard:
			Social.ReportScore(scoreToUnlock, "LEADERBOARD_ID_DISTANCE", (bool success) => {
			});
		}
	}

	public void UpdateLeaderboardsEndDemoLevel () {
		if (Social.localUser.authenticated) {
			// The destroyed-car count is stored as a float and truncated the same way, so 37.0
			// reports 37.
			float destroyedCars = PlayerPrefs.GetFloat ("bestDestroyedCars");
			int scoreToUnlock = (int)destroyedCars; 

			// publish score to leaderboard:
			Social.ReportScore(scoreToUnlock, "LEADERBOARD_ID_DESTROYED_CARS", (bool success) => {
			});
		}
	}

	/// <summary>
	/// Progress 100.0 marks the achievement as fully unlocked; the four unlock reporters differ
	/// only in the achievement ID.
	/// </summary>
	public void GP_Wheelie_Unlocked () {
		if (Social.localUser.authenticated) {
			Social.ReportProgress ("ACHIEVEMENT_ID_WHEELIE", 100.0f, (bool success) => {
			});
		}
	}
	public void GP_Handbrake_Unlocked () {
		if (Social.localUser.authenticated) {
			Social.ReportProgress ("ACHIEVEMENT_ID_HANDBRAKE", 100.0f, (bool success) => {
			});
		}
	}
	public void GP_Superbike_Unlocked () {
		if (Social.localUser.authenticated) {
			Social.ReportProgress ("ACHIEVEMENT_ID_SUPERBIKE", 100.0f, (bool success) => {
			});
		}
	}
	public void GP_Police_Unlocked () {
		if (Social.localUser.authenticated) {
			Social.ReportProgress ("ACHIEVEMENT_ID_POLICE", 100.0f, (bool success) => {
			});
		}
	}

}
