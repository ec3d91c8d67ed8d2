/*
 * Repositions active buildings, fading buildings and moving objects, one class per method, and is
 * reached through the static Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class instantFinder : MonoBehaviour {

	public static instantFinder Instance;

	void Awake () {
		Instance = this;
	}

	public void StartFind () {
		// FindObjectsOfType returns only active objects, so disabled ones keep their positions;
		// each reset uses the offset its own last Update measured.
		destroyBuildings[] findScripts = FindObjectsOfType (typeof (destroyBuildings)) as destroyBuildings[];
		foreach (destroyBuildings element in findScripts) {
			element.ResetPos_FloatingPrecision();
		}


	}

	public void StartFind_Buildings_Alpha () {
		destroyBuildingsAlpha[] findScripts = FindObjectsOfType (typeof (destroyBuildingsAlpha)) as destroyBuildingsAlpha[];
		foreach (destroyBuildingsAlpha element in findScripts) {
			element.ResetPos_FloatingPrecision();
		}
	}

	public void StartFind_Cars () {
		MoveObject[] findScripts = FindObjectsOfType (typeof (MoveObject)) as MoveObject[];
		foreach (MoveObject element in findScripts) {
			element.ResetPos_FloatingPrecision_Cars();
		}
	}





}
