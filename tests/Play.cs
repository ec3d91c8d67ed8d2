using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts in a fresh level scene with no saved keys, and builds its scene with example/.
/// </summary>
public abstract class Play {
	protected static List<string> log = new List<string> ();

	static Play () {
		Application.logMessageReceived += (condition, stackTrace, type) => log.Add (type + ": " + condition);
	}

	protected Play () {
		log.Clear ();
		PlayerPrefs.DeleteAll ();
		Engine.LoadScene ("Level", 1);
	}
}
