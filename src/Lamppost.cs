/*
 * On a click, calls Main_2.lighted_candle on the main camera, but only while candle_selected is
 * set.
 */
using UnityEngine;

public class Lamppost : MonoBehaviour
{

	void OnMouseUpAsButton ()
	{
		if (Camera.main.GetComponent<Main_2> ().candle_selected) {
			Camera.main.GetComponent<Main_2> ().lighted_candle ();
		}
	}
}
