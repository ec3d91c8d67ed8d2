/*
 * Tests the menu's Google Play sign-in against a PlayGamesPlatform that each test installs as the
 * instance, checking scores, achievement progress, the saved GPGS_OK key, the spinner and
 * analytics screens. The constructor clears Social.Active and saves best values and unlocks for
 * the buttons to report. StartMenu loads the main map, adds analytics and the sign-in component,
 * and runs a frame for startup; tests then send button messages by name.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;
using static Program;

public class SignInTests : Play {
	PlayGamesPlatform platform = PlayGamesPlatform.Instance = new PlayGamesPlatform ();
	GoogleAnalyticsV4 analytics;
	GameObject signIn;

	public SignInTests () {
		Social.Active = null;
		// The assertions expect whole numbers: 1234.9 is reported as 1234, and the distance 12.345
		// also as 1234, a hundred times larger with the fraction dropped.
		PlayerPrefs.SetFloat ("bestScore", 1234.9f);
		PlayerPrefs.SetFloat ("bestDistance", 12.345f);
		PlayerPrefs.SetFloat ("bestDestroyedCars", 17);
		PlayerPrefs.SetString ("UnlockedWheelie", "1");
		PlayerPrefs.SetString ("PoliceUnlocked", "1");
	}

	void StartMenu () {
		Engine.LoadScene ("A_MainMap", 0);
		analytics = Add<GoogleAnalyticsV4> ("GoogleAnalyticsV4");
		signIn = Add<GPautentication> ("GPautentication").gameObject;
		Engine.Frame (0.1f);
	}

	[Fact]
	public void MenuStartSignsInSilentlyOnlyWithSavedSignIn () {
		PlayerPrefs.SetString ("GPGS_OK", "Authenticated");
		// In the Level scene loaded by Play, no platform is expected to be activated even with a
		// saved sign-in.
		Add<GPautentication> ("GPautentication");
		Engine.Frame (0.1f);
		Assert.Null (Social.Active);

		StartMenu ();
		Assert.True (platform.authenticated);

		platform.SignOut ();
		PlayerPrefs.DeleteKey ("GPGS_OK");
		StartMenu ();
		Assert.Same (platform, Social.Active);
		Assert.False (platform.authenticated);
	}

	[Fact]
	public void LeaderboardsButtonSignsInThenReportsEverything () {
		StartMenu ();
		signIn.SendMessage ("LeaderboardsButton");

		Assert.True (PlayerPrefs.HasKey ("GPGS_OK"));
		Assert.Equal (1234, platform.scores["LEADERBOARD_ID_SCORE"]);
		Assert.Equal (1234, platform.scores["LEADERBOARD_ID_DISTANCE"]);
		Assert.Equal (17, platform.scores["LEADERBOARD_ID_DESTROYED_CARS"]);
		Assert.Equal (new[] { "ACHIEVEMENT_ID_WHEELIE", "ACHIEVEMENT_ID_POLICE" }, platform.progress.Keys);
		Assert.Equal (100, platform.progress["ACHIEVEMENT_ID_POLICE"]);
		Assert.False (Handheld.spinning);
		// A first sign-in from a button logs that button's screen, then the success screen.
		Assert.Equal (new[] { "BCR - Leaderboards", "BCR - GPGS Success" }, analytics.screens);
	}

	[Fact]
	public void AchievementsButtonSignsInThenReportsEverything () {
		StartMenu ();
		signIn.SendMessage ("AchievementsButton");

		Assert.True (PlayerPrefs.HasKey ("GPGS_OK"));
		Assert.Equal (3, platform.scores.Count);
		Assert.Equal (2, platform.progress.Count);
		Assert.False (Handheld.spinning);
		Assert.Equal (new[] { "BCR - Achievements", "BCR - GPGS Success" }, analytics.screens);
	}

	[Fact]
	public void CancelledSignInSavesNothing () {
		StartMenu ();
		platform.cancelSignIn = true;
		signIn.SendMessage ("LeaderboardsButton");

		Assert.False (PlayerPrefs.HasKey ("GPGS_OK"));
		Assert.Empty (platform.scores);
		Assert.False (Handheld.spinning);
		Assert.Equal (new[] { "BCR - GPGS Failed" }, analytics.screens);
	}

	[Fact]
	public void WithSavedSignInEachButtonReportsItsOwnPart () {
		PlayerPrefs.SetString ("GPGS_OK", "Authenticated");
		StartMenu ();
		signIn.SendMessage ("LeaderboardsButton");
		Assert.Equal (3, platform.scores.Count);
		// With a saved sign-in each button reports only its own part, and no success screen is
		// logged.
		Assert.Empty (platform.progress);

		platform.scores.Clear ();
		signIn.SendMessage ("AchievementsButton");
		Assert.Empty (platform.scores);
		Assert.Equal (2, platform.progress.Count);
		Assert.False (Handheld.spinning);
		Assert.Equal (new[] { "BCR - Leaderboards", "BCR - Achievements" }, analytics.screens);
	}

	[Fact]
	public void ButtonsSignInAfterFailedSilentSignIn () {
		PlayerPrefs.SetString ("GPGS_OK", "Authenticated");
		// A cancelled silent sign-in at startup must not stop a later button from signing in.
		platform.cancelSignIn = true;
		StartMenu ();
		platform.cancelSignIn = false;
		signIn.SendMessage ("AchievementsButton");

		Assert.True (platform.authenticated);
		Assert.Equal (2, platform.progress.Count);
	}

	[Fact]
	public void SignOutEndsSilentSignIn () {
		PlayerPrefs.SetString ("GPGS_OK", "Authenticated");
		StartMenu ();
		signIn.SendMessage ("SignOut");

		Assert.False (platform.authenticated);
		Assert.False (PlayerPrefs.HasKey ("GPGS_OK"));
		// Sign-out removed GPGS_OK, so a restart stays signed out.
		StartMenu ();
		Assert.False (platform.authenticated);
	}
}
