using UnityEngine;

/// <summary>
/// HandleException matches the Application.logMessageReceived signature, but nothing here registers
/// it.
/// </summary>
public class exceptionHandler : MonoBehaviour  {

	void Awake () {
	}
	
	void HandleException (string condition, string stackTrace, LogType type) {
		if (type == LogType.Exception) {
			Debug.Log ("EXCEPTION happened in handler");
		} 
	}
}
