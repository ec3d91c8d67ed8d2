/*
 * Holds an engine audio source reference and a pitch value, with no behaviour.
 */
using UnityEngine;

public class idleSoundEngineMenu : MonoBehaviour {

	float Pitch;
	public AudioSource idleEngineMenu;

}
