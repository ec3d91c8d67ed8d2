// Stand-in for the Google Analytics plug-in, which reports to a server and is not rebuilt: it
// prints and keeps each screen it is told of.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {
	public static GoogleAnalyticsV4 instance;

	public List<string> screens = new List<string> ();

	void Awake () {
		instance = this;
	}

	public void LogScreen (string title) {
		Console.WriteLine ("Analytics screen: " + title);
		screens.Add (title);
	}
}
