/*
 * Tests checkForApk in the menu scene against the package list served by one shared BundleServer,
 * whose port http_proxy names once for all tests. Each test reloads the scene, clears the
 * installed packages and makes a hidden RemoveAds_Button. Check then adds the script and plays 3
 * frames so that its Start and download finish.
 */
using System;
using UnityEngine;
using Xunit;
using static Program;

public class AppCheckTests : Play {
	static BundleServer server = new BundleServer ();
	GoogleAnalyticsV4 analytics;
	GameObject button;

	static AppCheckTests () {
		Environment.SetEnvironmentVariable ("http_proxy", "http://127.0.0.1:" + server.port);
	}

	public AppCheckTests () {
		Engine.LoadScene ("A_MainMap", 0);
		analytics = Add<GoogleAnalyticsV4> ("GoogleAnalyticsV4");
		button = Hidden ("RemoveAds_Button");
		AndroidJavaObject.installedPackages.Clear ();
	}

	checkForApk Check () {
		checkForApk check = Add<checkForApk> ("checkForApk");
		check.RemoveAds_Button = button;
		Engine.Play (0.1f);
		return check;
	}

	[Fact]
	public void NoListedPackageShowsTheButton () {
		AndroidJavaObject.installedPackages.Add ("com.example.game");
		Check ();

		Assert.True (button.activeSelf);
		Assert.False (PlayerPrefs.HasKey ("appHacked"));
	}

	[Fact]
	public void ListedPackageIsRecorded () {
		AndroidJavaObject.installedPackages.Add ("com.example.patcher21");
		Check ();

		Assert.True (PlayerPrefs.HasKey ("appHacked"));
		Assert.Equal (new[] { "BCR - HackingAppDetected" }, analytics.screens);
		Assert.False (button.activeSelf);
	}

	[Fact]
	public void RemovedAdsSkipTheMenuCheckButNotTheInGameOne () {
		AndroidJavaObject.installedPackages.Add ("com.example.patcher01");
		PlayerPrefs.SetString ("UADS", "1");
		checkForApk check = Check ();
		Assert.False (PlayerPrefs.HasKey ("appHacked"));

		check.InGameAppHackCheck ();
		Engine.Play (0.1f);
		Assert.True (PlayerPrefs.HasKey ("appHacked"));
	}

	[Fact]
	public void UnreachableListIsLoggedAsAnError () {
		// The port is kept so that a new server takes it again in finally, since http_proxy still
		// names it for the other tests.
		int port = server.port;
		server.Stop ();
		try {
			AndroidJavaObject.installedPackages.Add ("com.example.patcher01");
			Check ();
		} finally {
			server = new BundleServer (port);
		}

		// Exactly one error line comes from the refused connection.
		Assert.Single (log, line => line.StartsWith ("Error: Connection refused"));
		Assert.False (button.activeSelf);
		Assert.False (PlayerPrefs.HasKey ("appHacked"));
	}
}
