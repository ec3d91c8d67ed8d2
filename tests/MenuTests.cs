/*
 * Tests for menu behaviours: each test adds one component through Add, runs a frame with
 * Engine.Frame where startup code matters, then checks the visible result, the collected crash
 * reports, or the lines captured in Play's shared log.
 */
using Fabric.Crashlytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

public class MenuTests : Play {

	[Fact]
	public void VersionLabelShowsTheGameVersion () {
		checkVer check = Add<checkVer> ("checkVer");
		check.versionInSettings = Add<Text> ("Text");
		Engine.Frame (0.1f);
		Assert.Equal ("VER. 1.0.0", check.versionInSettings.text);
	}

	[Fact]
	public void BuyButtonHidesWithRemovedAdsOrOnPurchase () {
		destroyObjectsOnPurchase purchase = Add<destroyObjectsOnPurchase> ("destroyObjectsOnPurchase");
		purchase.buyButton = new GameObject ("Buy");
		Engine.Frame (0.1f);
		Assert.True (purchase.buyButton.activeSelf);
		purchase.ObjectsToDestroy ();
		Assert.False (purchase.buyButton.activeSelf);

		// Setting UADS before adding a second instance checks the startup path: with the key
		// saved, the button is inactive after the first frame without any purchase call.
		PlayerPrefs.SetString ("UADS", "1");
		purchase = Add<destroyObjectsOnPurchase> ("destroyObjectsOnPurchase");
		purchase.buyButton = new GameObject ("Buy");
		Engine.Frame (0.1f);
		Assert.False (purchase.buyButton.activeSelf);
	}

	[Fact]
	public void CrashButtonsSendReports () {
		crashtet buttons = Add<crashtet> ("crashtet");
		Crashlytics.reports.Clear ();
		buttons.crash ();
		Assert.Equal (new[] { "non-fatal" }, Crashlytics.reports);
		// crashfatal is expected to throw, yet its report must already be recorded, so the list
		// holds the non-fatal report first and the fatal one second.
		Assert.ThrowsAny<System.Exception> (() => buttons.crashfatal ());
		Assert.Equal (new[] { "non-fatal", "fatal" }, Crashlytics.reports);
	}

	[Fact]
	public void ExceptionHandlerReportsOnlyExceptions () {
		Add<exceptionHandler> ("exceptionHandler");
		Debug.LogError ("plain error");
		Assert.DoesNotContain ("Log: EXCEPTION happened in handler", log);

		Add<crashtet> ("crashtet").gameObject.SendMessage ("crashfatal");
		Assert.Contains ("Log: EXCEPTION happened in handler", log);
	}

	[Fact]
	public void GpuCapabilitiesAreLogged () {
		Add<isDOFsupported> ("isDOFsupported");
		Assert.Equal (new[] { "Log: SystemInfo.graphicsShaderLevel  0", "Log: SystemInfo.graphicsMultiThreaded  False" }, log);
	}
}
