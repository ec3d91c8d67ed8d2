/*
 * Shows a one-time hint at scene start: the race dialog for 2 seconds when Race_Gameplay is saved,
 * otherwise the city dialog for 2.5 seconds when City_Gameplay is saved.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class firstDialog : MonoBehaviour {
	public GameObject raceDialog;
	public GameObject cityDialog;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey ("Race_Gameplay")) {
			if (!PlayerPrefs.HasKey ("RaceDialogOK")) {
				StartCoroutine (ShowDialogRace ());
			}
		} else if(PlayerPrefs.HasKey("City_Gameplay")){
			if (!PlayerPrefs.HasKey ("CityDialogOK")) {
				StartCoroutine (ShowDialogCity ());
			}
		}
	}
	
	IEnumerator ShowDialogRace () {
		raceDialog.SetActive (true);

		yield return new WaitForSeconds (2f);

		raceDialog.SetActive (false);

		// The seen flag is written only after the dialog hides, so leaving the scene during the
		// wait shows it again next time.
		PlayerPrefs.SetString ("RaceDialogOK", "rdok");
	}

	IEnumerator ShowDialogCity () {
		cityDialog.SetActive (true);

		yield return new WaitForSeconds (2.5f);

		cityDialog.SetActive (false);

		PlayerPrefs.SetString ("CityDialogOK", "cdok");
	}
}
