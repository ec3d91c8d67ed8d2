/*
 * Spins a coin at 75 degrees per second and, when the bike enters its trigger, calls the Manager's
 * coin award and destroys the coin.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class coinScript : MonoBehaviour {

	private bool doOnce = false; //zmienna

	void Update () {
		transform.Rotate (Vector3.up * Time.deltaTime * 75, Space.World);
	}


	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "bike" && doOnce == false) {
			// Destroy takes effect at the end of the frame, so the flag stops a second trigger in
			// that same frame from scoring twice.
			doOnce = true;

			Manager.Instance.AddPoints_Coins();
			Destroy (gameObject);
		}
	}
}
