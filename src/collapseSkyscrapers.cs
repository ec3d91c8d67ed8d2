/*
 * Sinks two skyscrapers from y -4 to -120 after StartCollapse, with particles and sound, then
 * destroys its own object.
 */
using UnityEngine;

public class collapseSkyscrapers : MonoBehaviour {
	public GameObject skyscraper1,
	skyscraper2,
	particle1,
	particle2;

	public AudioSource asorc;

	float t;
	bool destroySkyscrapers;

	public static collapseSkyscrapers Instance;

	void Awake () {
		Instance = this;
	}

	public void StartCollapse () {
		destroySkyscrapers = true;
		particle1.SetActive (true);
		particle2.SetActive (true);
		asorc.Play ();
	}

	void Update () {
		if (destroySkyscrapers == true) {
			
			// At 0.4 per second t reaches 1 after 2.5 seconds; Lerp clamps t, so both towers end
			// at exactly -120.
			t += 0.4f * Time.deltaTime;
			
			Vector3 pos = skyscraper1.transform.position;
			pos.y = Mathf.Lerp (-4, -120, t); 
			skyscraper1.transform.position = pos;

			Vector3 pos2 = skyscraper2.transform.position;
			pos2.y = Mathf.Lerp (-4, -120, t); 
			skyscraper2.transform.position = pos2;

			if (t > 1) {
				Destroy (gameObject);
			}
		}
	}

}
