/*
 * Stands in for the engine's own start. Main starts a local server for the package list and points
 * http_proxy at it, then seeds PlayerPrefs. It builds the menu scene and presses its sign-in,
 * crash, purchase and package-check buttons. It then builds a level scene and plays frames through
 * the coin, culling, fading, collapse, explosion and world-shift steps, printing each result with
 * Say. Components get Awake as soon as they are added and Start on the first frame Engine plays,
 * so fields set between Add and Play are in place before Start.
 */
using System;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. It builds the menu scene and a level scene as the game's
/// scenes would, plays frames, and presses the buttons. The tests build their scenes with it too.
/// </summary>
public static class Program {

	/// <summary>
	/// The object is placed at (x, 0, 0) before AddComponent, so T's Awake already sees that
	/// position.
	/// </summary>
	public static T Add<T> (string name, float x = 0) where T : Component, new() {
		GameObject gameObject = new GameObject (name);
		gameObject.transform.position = new Vector3 (x, 0, 0);
		return gameObject.AddComponent<T> ();
	}

	/// <summary>
	/// Engine.Live skips inactive objects, so components on this object get neither Start nor
	/// Update while it stays hidden.
	/// </summary>
	public static GameObject Hidden (string name) {
		GameObject gameObject = new GameObject (name);
		gameObject.SetActive (false);
		return gameObject;
	}

	/// <summary>
	/// A building with its own see-through material and the given culling script.
	/// </summary>
	public static Renderer Building<T> (string name, float x) where T : Component, new() {
		// Each building gets its own material because in these stubs material is the shared
		// material, so a fade on one building would otherwise reach the others.
		Renderer renderer = Add<Renderer> (name, x);
		renderer.sharedMaterial = new Material (Shader.Find ("Legacy Shaders/Transparent/Diffuse"));
		renderer.gameObject.AddComponent<T> ();
		return renderer;
	}

	/// <summary>
	/// The skyscraper collapse as a level holds it: two towers, their dust and a sound.
	/// </summary>
	public static collapseSkyscrapers Collapse () {
		// The dust starts hidden, so its activeSelf shows whether StartCollapse ran. The towers
		// start at y 0, and LevelTests expect them at y -120 after 78 frames.
		collapseSkyscrapers collapse = Add<collapseSkyscrapers> ("Collapse");
		collapse.skyscraper1 = new GameObject ("Tower1");
		collapse.skyscraper2 = new GameObject ("Tower2");
		collapse.particle1 = Hidden ("CollapseDust1");
		collapse.particle2 = Hidden ("CollapseDust2");
		collapse.asorc = Add<AudioSource> ("CollapseSound");
		return collapse;
	}

	/// <summary>
	/// The building explosion as a level holds it: five fires, a sound, four walls and a fire truck.
	/// </summary>
	public static explodeBuild Explosion () {
		// Fires and the truck start hidden and the walls start with no material, so after
		// StartExplosions each shown object and each wall holding destroyedMat shows that the step
		// reached it.
		explodeBuild explode = Add<explodeBuild> ("Explosion");
		explode.particle1 = Hidden ("Fire1");
		explode.particle2 = Hidden ("Fire2");
		explode.particle3 = Hidden ("Fire3");
		explode.particle4 = Hidden ("Fire4");
		explode.particle5 = Hidden ("Fire5");
		explode.asorc = Add<AudioSource> ("ExplosionSound");
		explode.render1 = Add<Renderer> ("Wall1");
		explode.render2 = Add<Renderer> ("Wall2");
		explode.render3 = Add<Renderer> ("Wall3");
		explode.render4 = Add<Renderer> ("Wall4");
		explode.firetruck = Hidden ("FireTruck");
		explode.destroyedMat = new Material (Shader.Find ("Destroyed"));
		return explode;
	}

	static void Say (string line) {
		Console.WriteLine ("-- " + line);
	}

	public static void Main () {
		// The server listens on a port the system picks, so the port is read back from the
		// listener before http_proxy can name it.
		BundleServer server = new BundleServer ();
		Environment.SetEnvironmentVariable ("http_proxy", "http://127.0.0.1:" + server.port);
		// These values are in place before any menu script runs. The line printed after the first
		// frames reports whether a saved GPGS_OK led to a silent sign-in.
		PlayerPrefs.SetFloat ("bestScore", 1234.9f);
		PlayerPrefs.SetFloat ("bestDistance", 12.345f);
		PlayerPrefs.SetFloat ("bestDestroyedCars", 17);
		PlayerPrefs.SetString ("UnlockedWheelie", "1");
		PlayerPrefs.SetString ("PoliceUnlocked", "1");
		PlayerPrefs.SetString ("Race_Gameplay", "1");
		PlayerPrefs.SetString ("GPGS_OK", "Authenticated");

		Say ("Menu scene A_MainMap");
		// LevelTests show that in this scene destroyBuildings removes only itself and keeps its
		// house, which the line printed below reads back.
		Engine.LoadScene ("A_MainMap", 0);
		Add<GoogleAnalyticsV4> ("GAv4");
		Add<exceptionHandler> ("ExceptionHandler");
		Add<isDOFsupported> ("DOF");
		GameObject signIn = Add<GPautentication> ("GPGS").gameObject;
		GameObject crashButtons = Add<crashtet> ("CrashTest").gameObject;
		checkForApk apkCheck = Add<checkForApk> ("CheckApk");
		apkCheck.RemoveAds_Button = Hidden ("RemoveAds_Button");
		destroyObjectsOnPurchase purchase = Add<destroyObjectsOnPurchase> ("Purchase");
		purchase.buyButton = new GameObject ("BuyButton");
		Text label = Add<Text> ("VersionLabel");
		Add<checkVer> ("CheckVer").versionInSettings = label;
		destroyBuildings menuHouse = Add<destroyBuildings> ("MenuHouse");
		// 0.1 seconds is 3 frames of a thirtieth of a second, and the first of them runs every
		// Start.
		Engine.Play (0.1f);
		Say ("version label: " + label.text);
		// The casts use the engine's null test, which is false once destroyed, so a kept house
		// with its script gone prints true, true.
		Say ("menu house kept: " + (bool)menuHouse.gameObject + ", its destroyBuildings gone: " + !menuHouse);
		Say ("no listed package installed, RemoveAds_Button shown: " + apkCheck.RemoveAds_Button.activeSelf);
		Say ("GPGS_OK saved, signed in silently at menu start: " + Social.localUser.authenticated);
		// SendMessage calls SignOut on every component of the object that has that method. The
		// Transform has none, and if no component had one an error would be logged.
		signIn.SendMessage ("SignOut");
		Say ("signed out, GPGS_OK saved: " + PlayerPrefs.HasKey ("GPGS_OK") + ", signed in: " + Social.localUser.authenticated);

		// With cancelSignIn set, the stub's Authenticate reports failure, so this press runs the
		// failed sign-in path of the leaderboard button.
		PlayGamesPlatform.Instance.cancelSignIn = true;
		signIn.SendMessage ("LeaderboardsButton");
		Say ("cancelled sign-in, GPGS_OK saved: " + PlayerPrefs.HasKey ("GPGS_OK") + ", spinner: " + Handheld.spinning);
		PlayGamesPlatform.Instance.cancelSignIn = false;
		signIn.SendMessage ("LeaderboardsButton");
		Say ("signed in, GPGS_OK saved: " + PlayerPrefs.HasKey ("GPGS_OK") + ", spinner: " + Handheld.spinning);
		signIn.SendMessage ("AchievementsButton");

		// Crashlytics.Crash throws, but Engine.Call catches the exception and logs it through
		// Debug.LogException, so Main carries on past the fatal button.
		crashButtons.SendMessage ("crash");
		crashButtons.SendMessage ("crashfatal");
		purchase.ObjectsToDestroy ();
		Say ("bought, buy button shown: " + purchase.buyButton.activeSelf);
		// With this package installed, getLaunchIntentForPackage answers for it, and AppCheckTests
		// expect a listed package to be saved as appHacked.
		AndroidJavaObject.installedPackages.Add ("com.example.patcher07");
		apkCheck.InGameAppHackCheck ();
		Engine.Play (0.1f);
		Say ("listed package installed, appHacked saved: " + PlayerPrefs.HasKey ("appHacked"));
		// With the server stopped the list download fails, and AppCheckTests expect that failure
		// to be logged as an error with nothing saved.
		server.Stop ();
		apkCheck.InGameAppHackCheck ();
		Engine.Play (0.1f);

		Say ("Level scene");
		// Loading removes every menu object and pending coroutine before the level is built.
		Engine.LoadScene ("Level", 1);
		VehicleControl bike = Add<VehicleControl> ("Bike");
		// LevelTests count coins only for a collider on an object tagged bike. The bike is added
		// first so that its Update runs before the Updates of objects that measure from it.
		bike.gameObject.tag = "bike";
		Collider bikeCollider = bike.gameObject.AddComponent<Collider> ();
		Manager manager = Add<Manager> ("Manager");
		coinScript coin = Add<coinScript> ("Coin");
		firstDialog dialog = Add<firstDialog> ("FirstDialog");
		dialog.raceDialog = Hidden ("RaceDialog");
		Renderer house = Building<destroyBuildings> ("House", 10);
		Renderer tram = Building<destroyBuildings> ("TramObject(Clone)", -20);
		Renderer skyline = Building<destroyBuildings> ("Skyline", 40);
		// -100 and -300 fall on either side of the -295/-296 line that LevelTests draw: the near
		// house keeps Mobile/Diffuse, and the far one fades in.
		Renderer nearFade = Building<destroyBuildingsAlpha> ("NearFadingHouse", -100);
		Renderer farFade = Building<destroyBuildingsAlpha> ("FarFadingHouse", -300);
		MoveObject car = Add<MoveObject> ("Car", -50);
		instantFinder finder = Add<instantFinder> ("InstantFinder");

		collapseSkyscrapers collapse = Collapse ();
		explodeBuild explode = Explosion ();

		// 15 frames.
		Engine.Play (0.5f);
		Say ("race hint shown: " + dialog.raceDialog.activeSelf + ", fading house alpha: " + farFade.material.color.a);
		Say ("Skyline 40 ahead culled: " + !skyline + ", near fading house shader: " + nearFade.material.shader.name);
		// The second trigger checks that the coin counts only once.
		coin.gameObject.SendMessage ("OnTriggerEnter", bikeCollider);
		coin.gameObject.SendMessage ("OnTriggerEnter", bikeCollider);
		collapse.StartCollapse ();
		explode.StartExplosions ();
		Say ("explosion: fire " + explode.particle5.activeSelf + ", sound " + explode.asorc.isPlaying + ", wall " + explode.render4.sharedMaterial.shader.name + ", fire truck " + explode.firetruck.activeSelf);
		// 78 frames, past the 2.5 seconds the collapse takes, after which its controller is
		// destroyed.
		Engine.Play (2.6f);
		Say ("coins " + manager.coins + ", coin gone: " + !coin + ", coin turned " + coin.transform.eulerAngles.y + " degrees");
		Say ("race hint shown: " + dialog.raceDialog.activeSelf + ", RaceDialogOK saved: " + PlayerPrefs.HasKey ("RaceDialogOK"));
		Say ("fading house alpha: " + farFade.material.color.a + ", shader: " + farFade.material.shader.name);
		Say ("towers at y " + collapse.skyscraper1.transform.position.y + ", dust " + collapse.particle1.activeSelf + ", sound " + collapse.asorc.isPlaying + ", controller gone: " + !collapse);

		// One frame with the bike at 50 lets each Update store its offset: the house at 10 stores
		// -40, and the car at -50 stores -100.
		bike.transform.position = new Vector3 (50, 0, 0);
		Engine.Frame (1 / 30f);
		bike.transform.position = new Vector3 (0, 0, 0);
		// Each kind of object is shifted by its own call, so the house ends at -40 and the car at
		// -100.
		finder.StartFind ();
		finder.StartFind_Buildings_Alpha ();
		finder.StartFind_Cars ();
		Say ("world shifted by -50, x now: house " + house.transform.position.x + ", tram " + tram.transform.position.x + ", far fading house " + farFade.transform.position.x + ", car " + car.transform.position.x);
	}
}
