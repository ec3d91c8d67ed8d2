using UnityEngine;

/// <summary>
/// The player's vehicle. Buildings and traffic measure their distance from its x.
/// </summary>
public class VehicleControl : MonoBehaviour {

	public static VehicleControl Instance;

	public float playerPosXstatic;

	/// <summary>
	/// True while the vehicle has crashed.
	/// </summary>
	public bool crash;

	void Awake () {
		Instance = this;
	}

	void Update () {
		playerPosXstatic = transform.position.x;
	}
}
