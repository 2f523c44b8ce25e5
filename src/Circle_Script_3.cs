/*
 * Each frame an empty circle reverts to the plain Circle sprite; a press on an occupied one asks
 * Main_3 to select it.
 */
using UnityEngine;
using System;

public class Circle_Script_3 : MonoBehaviour {
	
	private Sprite Circle_sprite;

	public static bool Hover = false;

	// Use this for initialization
	void Start () {
		Circle_sprite = Resources.Load<Sprite>("Circle");
		Hover = false;


	}
		
	// Update is called once per frame
	void Update () {
		if(gameObject.transform.childCount==0) {
			gameObject.GetComponent<SpriteRenderer>().sprite = Circle_sprite;
		}
	
	}

	void OnMouseDown() {
		try {
			if(gameObject.transform.childCount!=0) {
				bool enable=false;
				if(gameObject.GetComponent<SpriteRenderer>().sprite==Circle_sprite) {
					enable = true;
				}
				// enable is true only for an unhighlighted circle, so a second press deselects;
				// for the name Circle3, Substring(6) passes 3.
				Camera.main.GetComponent<Main_3>().Circle_Hover(name.Substring(6), enable);
			}
		} catch(Exception e) {
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString() );
		}
	}


}
