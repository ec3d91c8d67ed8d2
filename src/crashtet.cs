/*
 * Sends Crashlytics test reports, either a non-fatal exception or a forced crash.
 */
using UnityEngine;

using Fabric.Crashlytics;

public class crashtet : MonoBehaviour {

	public void crash() {
		Crashlytics.ThrowNonFatal();
	}

	public void crashfatal() {
		Crashlytics.Crash();
	}
}
