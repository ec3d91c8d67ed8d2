/*
 * Checks the device for listed Android packages; Start runs the check only when no UADS key is
 * saved. LoadBundleIDs downloads newline-separated package names and then calls CheckAppBool,
 * which asks the package manager for a launch intent for each name. A hit sets appHacked, saves
 * the appHacked key and logs analytics, while no hit shows the remove-ads button unless UADS is
 * set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class checkForApk : MonoBehaviour {
	public GameObject RemoveAds_Button;
	private string lvlName;

	/// <summary>
	/// Package names to probe, filled from the downloaded text.
	/// </summary>
	List<string> bundleIDs = new List<string> ();

    string bundleURLs = "http://bundles.example/gentest2.txt";

	private string loadedText = string.Empty;
	private bool appHacked;
	private bool isLoaded;


	// Use this for initialization
	public void Start () {
		lvlName = Application.loadedLevelName;
		if (!PlayerPrefs.HasKey("UADS")) {
			StartCoroutine (LoadBundleIDs ());
		}
	}

	public bool CheckAppBool () {
		// Reaches Android's PackageManager through the current Unity activity over JNI.
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

		AndroidJavaObject launchIntentForPackage=null;

		foreach (string var in bundleIDs) {
			// A lookup that throws is ignored so the scan goes on; the loop stops at the first
			// name that has a launch intent.
			try {
				launchIntentForPackage = packageManager.Call<AndroidJavaObject> ("getLaunchIntentForPackage", var);
			}catch(System.Exception e) {}
			if (launchIntentForPackage != null) {
				break;
			}
		}

		if (launchIntentForPackage != null)
		{
			appHacked = true;
			PlayerPrefs.SetString ("appHacked", "apha");

			if (GoogleAnalyticsV4.instance) {
				GoogleAnalyticsV4.instance.LogScreen ("BCR - HackingAppDetected");
			}
		} else {
			if (!PlayerPrefs.HasKey("UADS")) {
				RemoveAds_Button.SetActive(true);
			}
		}

		return false;
	}

	public void InGameAppHackCheck () {
		StartCoroutine (LoadBundleIDs ());
	}

	public IEnumerator LoadBundleIDs () {



		WWW www = new WWW(bundleURLs);
		yield return www;
		// A null or empty error counts as a successful download.
		if (www.error == null || www.error == string.Empty) {
			loadedText = www.text;
			isLoaded = true;
			bundleIDs.AddRange(loadedText.Split('\n'));


			for(int i = 0; i <= 20; i++) {
				bundleIDs.Add (bundleIDs[i]);
			}

			CheckAppBool();
		}else{
			Debug.LogError(www.error);
			loadedText = www.error;
		}
	}
}
