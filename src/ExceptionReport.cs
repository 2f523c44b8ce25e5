using UnityEngine;

public class ExceptionReport {

	/// <summary>
	/// Reports an exception that a script caught, to the log.
	/// </summary>
	public static void ShowAlert(string detail, string message) {
		Debug.LogError(message + "\n" + detail);
	}
}
