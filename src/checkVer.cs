/*
 * Shows the app version in the settings label as "VER. " followed by Application.version.
 */
using UnityEngine;
using UnityEngine.UI;

public class checkVer : MonoBehaviour {
	public string gameVer;
	public Text versionInSettings;

	// Use this for initialization
	void Start () {
		gameVer = Application.version;
		versionInSettings.text = "VER. " + gameVer;
	}
}
