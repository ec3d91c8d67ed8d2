/*
 * Removes a track object once it drifts too far from the player along x, and can move it back near
 * the origin relative to the player. Every instance overwrites the static Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class destroyBuildings : MonoBehaviour {

	public static destroyBuildings Instance;

	float alpha, t, duration = 1f;
	Renderer renderBuilding;
	Color color;
	float behindPlayer;
	Transform transformCache;
	Vector3 startPos;

	void Awake () {
		Instance = this;

		transformCache = this.transform;
	}

	public void ResetPos_FloatingPrecision () {
		// Keeps y and z from the start position and sets x to the last measured offset from the
		// player, so start (800,2,5) with offset -40 becomes (-40,2,5).
		transformCache.position = startPos + new Vector3 (-startPos.x + behindPlayer, 0, 0);

		// Trams and double bridges also tell their components to recalculate their paths after the
		// move.
		if (this.gameObject.name == "TramObject(Clone)") {
			BroadcastMessage ("RecalculatePath");
		} 

		if (this.gameObject.name == "BridgeDoubleObj(Clone)") {
			BroadcastMessage ("RecalculatePath");
		} 

	}

	// Use this for initialization
	void Start () {
		// On the main map the component removes itself and leaves the object in place.
		if (SceneManager.GetActiveScene ().name == "A_MainMap") {
			Destroy (this);
		} else {
			startPos = transformCache.position;
		}
	}

	void Update () {
		behindPlayer = transformCache.position.x - VehicleControl.Instance.playerPosXstatic;

		if (VehicleControl.Instance.crash == false) {
			// The object is destroyed when it is more than 15 units ahead of the player or more
			// than 360 behind; while crash is set, nothing is destroyed.
			if(behindPlayer > 15 || behindPlayer < -360) {
				Destroy (this.gameObject);
			}
		}
	}

	void lerpAlpha () {
		t += 0.8f * Time.deltaTime;

			if (alpha != 1) {
				alpha = Mathf.Lerp (0, 1, t);
				color.a = alpha;
				renderBuilding.material.SetColor ("_Color", color);
			}
	}


}
