/*
 * Lets a circle slot toggle its highlight: a click sends Main_7.Circle_Hover the slot number and
 * whether to activate, and the sprite falls back to the plain circle once the slot has no
 * children.
 */
using UnityEngine;

public class Circle_Script_7 : MonoBehaviour {

	Sprite Circle_sprite;

	// Use this for initialization
	void Start () {
		Circle_sprite = Resources.Load<Sprite>("Circle");
	}
	
	// Update is called once per frame
	void Update () {
		try{
		if (this.gameObject.transform.childCount==0) {
			this.gameObject.GetComponent<SpriteRenderer>().sprite = Circle_sprite;
		}
		}catch(System.Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}

	void OnMouseDown() {
		try{
		if (this.gameObject.transform.childCount != 0) {
			bool activate = false;
			// Asks for activation only while the plain sprite is showing; otherwise it asks for
			// deactivation.
			if (this.gameObject.GetComponent<SpriteRenderer>().sprite == Circle_sprite) {
				activate = true;
			}
			// Substring(6) drops the first six characters, so an object named Circle3 passes "3".
			Camera.main.GetComponent<Main_7>().Circle_Hover(this.name.Substring(6), activate);
		}
		}catch(System.Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}

}
