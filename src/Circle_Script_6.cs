/*
 * One inventory slot for the Main_6 scene. Once its child item is gone, Update keeps resetting its
 * sprite to the plain circle. OnMouseDown forwards presses on filled slots to Main_6.Circle_Hover.
 */
using UnityEngine;

public class Circle_Script_6 : MonoBehaviour {
		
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

						// Empty slots ignore presses; true is passed only when the slot still
						// shows the plain, unselected circle.
						if (gameObject.transform.childCount != 0) {
								bool a = false;
								
								if (gameObject.GetComponent<SpriteRenderer> ().sprite == Circle_sprite) {
										a = true;
										
								}
								
								Camera.main.GetComponent<Main_6> ().Circle_Hover (gameObject.name.Substring (6), a);
						}
				}
				catch (System.Exception ex) {
						ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
				}
				 

		}
		
}
