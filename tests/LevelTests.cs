/*
 * Tests the level scripts on objects made with Program's helpers. The constructor adds a
 * VehicleControl bike at x 0 before each test's own objects, so it updates before the objects that
 * measure their distance from it. Time passes in frames of a thirtieth of a second, so Play(1) is
 * 30 frames.
 */
using UnityEngine;
using Xunit;
using static Program;

public class LevelTests : Play {
	VehicleControl bike;

	public LevelTests () {
		bike = Add<VehicleControl> ("Bike");
	}

	[Fact]
	public void CoinCountsOnceForTheBikeAndSpins () {
		Manager manager = Add<Manager> ("Manager");
		coinScript coin = Add<coinScript> ("coinScript");
		Collider other = Add<Collider> ("Car");
		bike.gameObject.tag = "bike";
		Engine.Play (1);
		// 75 degrees after 30 frames, which is 2.5 degrees a frame.
		Assert.Equal (75, coin.transform.eulerAngles.y, 2);

		// A collider on an untagged object does not count.
		coin.gameObject.SendMessage ("OnTriggerEnter", other);
		Assert.Equal (0, manager.coins);
		coin.gameObject.SendMessage ("OnTriggerEnter", bike.gameObject.AddComponent<Collider> ());
		// The second trigger with the same bike collider still leaves one coin, and the coin
		// object is gone after the next frame's end-of-frame removal.
		coin.gameObject.SendMessage ("OnTriggerEnter", bike.GetComponent<Collider> ());
		Engine.Frame (0.1f);
		Assert.Equal (1, manager.coins);
		Assert.False (coin.gameObject);
	}

	[Fact]
	public void BuildingsOutsideTheWindowAreCulledUnlessCrashed () {
		// With the bike at 0, buildings 15 ahead and 360 behind are kept, while those at 16 and
		// 361 are culled.
		Renderer[] kept = { Building<destroyBuildings> ("House", 15), Building<destroyBuildings> ("House", -360) };
		Renderer ahead = Building<destroyBuildings> ("House", 16), behind = Building<destroyBuildings> ("House", -361);
		// While crashed, nothing is culled.
		bike.crash = true;
		Engine.Frame (0.1f);
		Assert.True (ahead && behind);

		bike.crash = false;
		Engine.Frame (0.1f);
		Assert.False (ahead || behind);
		Assert.True (kept[0] && kept[1]);

		// In the menu scene the script removes itself but keeps its building, even 100 ahead.
		Engine.LoadScene ("A_MainMap", 0);
		destroyBuildings menu = Add<destroyBuildings> ("destroyBuildings", 100);
		Engine.Frame (0.1f);
		Assert.False (menu);
		Assert.True (menu.gameObject);
	}

	[Fact]
	public void FarBuildingsFadeInNearOnesDoNot () {
		// The house at -295 stays opaque on Mobile/Diffuse. The one at -296 is about half faded
		// after 15 frames and fully opaque, back on Mobile/Diffuse, after 36.
		Renderer near = Building<destroyBuildingsAlpha> ("House", -295), far = Building<destroyBuildingsAlpha> ("House", -296);
		Engine.Play (0.5f);
		Assert.Equal ("Mobile/Diffuse", near.material.shader.name);
		Assert.Equal (1, near.material.color.a);
		Assert.InRange (far.material.color.a, 0.4f, 0.6f);
		Assert.NotEqual ("Mobile/Diffuse", far.material.shader.name);

		Engine.Play (0.7f);
		Assert.Equal (1, far.material.color.a);
		Assert.Equal ("Mobile/Diffuse", far.material.shader.name);
	}

	[Fact]
	public void WorldShiftKeepsOffsetsFromThePlayer () {
		// With the bike at 1000, the stored offsets are 10, -10, -300 and -50, which become the
		// new x values once the bike is at 0 and the finder runs.
		bike.transform.position = new Vector3 (1000, 0, 0);
		Renderer building = Building<destroyBuildings> ("House", 1010), tram = Building<destroyBuildings> ("House", 990);
		tram.gameObject.name = "TramObject(Clone)";
		Renderer fading = Building<destroyBuildingsAlpha> ("House", 700);
		MoveObject car = Add<MoveObject> ("MoveObject", 950);
		// Nonzero y and z show that the shift changes only x.
		car.transform.position = new Vector3 (950, 2, 3);
		instantFinder finder = Add<instantFinder> ("instantFinder");
		Engine.Frame (0.1f);

		bike.transform.position = new Vector3 (0, 0, 0);
		finder.StartFind ();
		finder.StartFind_Buildings_Alpha ();
		finder.StartFind_Cars ();
		Assert.Equal (10, building.transform.position.x);
		Assert.Equal (-10, tram.transform.position.x);
		Assert.Equal (-300, fading.transform.position.x);
		Assert.Equal (new Vector3 (-50, 2, 3), car.transform.position);
		// Exactly one message without a receiver is logged during the shift.
		Assert.Single (log, "Error: SendMessage RecalculatePath has no receiver!");
	}

	[Fact]
	public void SkyscrapersSinkIn2point5Seconds () {
		collapseSkyscrapers collapse = Collapse ();
		collapse.StartCollapse ();
		Assert.True (collapse.particle1.activeSelf && collapse.particle2.activeSelf && collapse.asorc.isPlaying);

		// After 45 frames tower 2 is near -73.6. After 78 frames both towers are at -120 and the
		// controller is destroyed.
		Engine.Play (1.5f);
		Assert.Equal (-73.6f, collapse.skyscraper2.transform.position.y, 1);
		Engine.Play (1.1f);
		Assert.Equal (-120, collapse.skyscraper1.transform.position.y);
		Assert.Equal (-120, collapse.skyscraper2.transform.position.y);
		Assert.False (collapse);
	}

	[Fact]
	public void ExplosionShowsTheDestroyedBuilding () {
		explodeBuild explode = Explosion ();
		explode.StartExplosions ();

		GameObject[] particles = { explode.particle1, explode.particle2, explode.particle3, explode.particle4, explode.particle5 };
		Assert.All (particles, particle => Assert.True (particle.activeSelf));
		Renderer[] walls = { explode.render1, explode.render2, explode.render3, explode.render4 };
		Assert.All (walls, wall => Assert.Same (explode.destroyedMat, wall.sharedMaterial));
		Assert.True (explode.asorc.isPlaying && explode.firetruck.activeSelf);
	}

	[Fact]
	public void FirstHintsShowUntilTheirKeyIsSaved () {
		PlayerPrefs.SetString ("Race_Gameplay", "1");
		PlayerPrefs.SetString ("City_Gameplay", "1");
		firstDialog dialog = Add<firstDialog> ("firstDialog");
		dialog.raceDialog = Hidden ("Hidden");
		dialog.cityDialog = Hidden ("Hidden");
		// With both hint keys set, only the race hint shows; it is up at 1.9 seconds and gone by
		// 2.1, with RaceDialogOK saved.
		Engine.Play (1.9f);
		Assert.True (dialog.raceDialog.activeSelf);
		Assert.False (dialog.cityDialog.activeSelf);
		Engine.Play (0.2f);
		Assert.False (dialog.raceDialog.activeSelf);
		Assert.True (PlayerPrefs.HasKey ("RaceDialogOK"));

		// Without Race_Gameplay, the city hint is up at 2.4 seconds and gone by 2.6, with
		// CityDialogOK saved.
		PlayerPrefs.DeleteKey ("Race_Gameplay");
		dialog = Add<firstDialog> ("firstDialog");
		dialog.cityDialog = Hidden ("Hidden");
		Engine.Play (2.4f);
		Assert.True (dialog.cityDialog.activeSelf);
		Engine.Play (0.2f);
		Assert.False (dialog.cityDialog.activeSelf);
		Assert.True (PlayerPrefs.HasKey ("CityDialogOK"));

		// Once CityDialogOK is saved, the city hint no longer shows.
		dialog = Add<firstDialog> ("firstDialog");
		dialog.cityDialog = Hidden ("Hidden");
		Engine.Play (0.1f);
		Assert.False (dialog.cityDialog.activeSelf);
	}
}
