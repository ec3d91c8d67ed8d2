using UnityEngine;

/// <summary>
/// A traffic car. Like destroyBuildings, it keeps its offset from the player for the world shift.
/// </summary>
public class MoveObject : MonoBehaviour {

	float behindPlayer;

	void Update () {
		behindPlayer = transform.position.x - VehicleControl.Instance.playerPosXstatic;
	}

	/// <summary>
	/// Sets x to the offset measured in the last Update; y and z stay.
	/// </summary>
	public void ResetPos_FloatingPrecision_Cars () {
		Vector3 pos = transform.position;
		pos.x = behindPlayer;
		transform.position = pos;
	}
}
