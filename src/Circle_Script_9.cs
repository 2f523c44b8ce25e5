/*
 * Inventory slot that resets its sprite to the plain circle whenever it is empty, and on a press
 * of an occupied slot passes the slot number and a select flag to Main_9.Circle_Hover.
 */
using UnityEngine;
using System;

public class Circle_Script_9 : MonoBehaviour {

	Sprite Circle_sprite;
	// Use this for initialization
	void Start () {
		Circle_sprite = Resources.Load<Sprite> ("Circle");
	}
	
	// Update is called once per frame
	void Update () {
		try {
			if (gameObject.transform.childCount == 0) {
				gameObject.GetComponent<SpriteRenderer> ().sprite = Circle_sprite;
			}
		} catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}
	void OnMouseDown()
	{
		try {
			if (gameObject.transform.childCount != 0) {
				bool enable=false;
				// enable is true only when the slot still shows the plain circle, that is, when it
				// is not yet highlighted.
				if(gameObject.GetComponent<SpriteRenderer>().sprite==Circle_sprite)
				{
					enable=true;
				}
				// Substring(6) drops a six-character prefix, so a name like Circle3 yields "3".
				Camera.main.GetComponent<Main_9>().Circle_Hover(gameObject.name.Substring(6),enable);
			}
		} catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}
}
