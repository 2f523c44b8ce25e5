/*
 * On a click, goes to view 19 once gold has been spawned, or to view 17 if more than 0.7 s have
 * passed since start_time, and then redraws.
 */
using UnityEngine;

public class Number : MonoBehaviour
{
	void OnMouseUpAsButton ()
	{
		if (Camera.main.GetComponent<Main_2> ().gold_instantiated) {
			Gameplay_2.current = 19;
		} else if (Time.time - Main_2.start_time > 0.7f) {
			
		Gameplay_2.current = 17;
		}
		Camera.main.GetComponent<Main_2> ().SetSprite ();
	}
}
