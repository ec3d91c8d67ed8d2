/*
 * Plays a building explosion when StartExplosions is called through the static Instance: five
 * particle objects and the sound start, four renderers switch to the destroyed material, and the
 * fire truck appears.
 */
using UnityEngine;

public class explodeBuild : MonoBehaviour {

	public GameObject particle1,
	particle2,
	particle3,
	particle4,
	particle5;

	public AudioSource asorc;

	public Renderer render1, 
	render2,
	render3,
	render4;

	public GameObject firetruck;

	public Material destroyedMat;

	public static explodeBuild Instance;

	void Awake () {
		Instance = this;
	}

	public void StartExplosions () {
		particle1.SetActive (true);
		particle2.SetActive (true);
		particle3.SetActive (true);
		particle4.SetActive (true);
		particle5.SetActive (true);
		asorc.Play ();

		// Assigning sharedMaterial swaps in the material asset itself rather than a per-renderer
		// copy.
		render1.sharedMaterial = destroyedMat;
		render2.sharedMaterial = destroyedMat;
		render3.sharedMaterial = destroyedMat;
		render4.sharedMaterial = destroyedMat;

		firetruck.SetActive (true);
	}
}
