/*
 * Forwards any object to Unity's Debug.Log and does nothing else.
 */
using UnityEngine;

public class MyDebug : MonoBehaviour {

	public static void Log(Object msg) {
		Debug.Log (msg);
	}
}
