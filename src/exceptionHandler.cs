using UnityEngine;

/// <summary>
/// Prints a line whenever an exception is logged, through Application.logMessageReceived.
/// </summary>
public class exceptionHandler : MonoBehaviour  {

	void Awake () {
		Application.logMessageReceived += HandleException;
	}
	
	void HandleException (string condition, string stackTrace, LogType type) {
		if (type == LogType.Exception) {
			Debug.Log ("EXCEPTION happened in handler");
		} 
	}
}
