/*
 * One inventory slot of Main_5. Without a child item it falls back to the plain circle sprite. A
 * press on a filled slot reports the slot number and its highlight state to Main_5.Circle_Hover.
 */
using UnityEngine;

public class Circle_Script_5 : MonoBehaviour {

		Sprite Circle_sprite;
		
		// Use this for initialization
		void Start () {
				Circle_sprite = Resources.Load<Sprite>("Circle");
		}
		
		// Update is called once per frame
		void Update () {

				try{


						if(gameObject.transform.childCount == 0){

								gameObject.GetComponent<SpriteRenderer> ().sprite = Circle_sprite;
						}
				}
				catch (System.Exception ex) {
						ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
				}
		}

	void OnMouseDown(){
		try{

					if (gameObject.transform.childCount != 0) {
							bool a = false;

							// Plain circle means the slot is not highlighted yet, so true asks
							// Main_5 to highlight it.
							if (gameObject.GetComponent<SpriteRenderer> ().sprite == Circle_sprite) {
									a = true;

							}

							// Substring(6) drops the six letters of "Circle", so an object named
							// Circle3 sends "3".
							Camera.main.GetComponent<Main_5> ().Circle_Hover (gameObject.name.Substring (6), a);
					}
				}
				catch (System.Exception ex) {
						ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
				}




	}

}
