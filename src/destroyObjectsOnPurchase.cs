/*
 * Hides the buy button at start when the UADS key is saved, and again whenever ObjectsToDestroy is
 * called through the static Instance.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class destroyObjectsOnPurchase : MonoBehaviour {
	public GameObject buyButton;
	public static destroyObjectsOnPurchase Instance;

	public void Awake () {
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey ("UADS")) {
			buyButton.SetActive (false);
		}
	}

	public void ObjectsToDestroy () {
		buyButton.SetActive(false);
	}
}
