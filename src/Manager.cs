using UnityEngine;

/// <summary>
/// Keeps the score of the current run.
/// </summary>
public class Manager : MonoBehaviour {

	public static Manager Instance;

	/// <summary>
	/// Coins collected in this run.
	/// </summary>
	public int coins;

	void Awake () {
		Instance = this;
	}

	public void AddPoints_Coins () {
		coins++;
	}
}
