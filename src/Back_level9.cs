/*
 * Shows a back control only while Main_9.current is a sub-view. On a click or the Escape key it
 * moves Main_9.current to that view's parent and asks Main_9 to redraw. Update re-reads the static
 * index every frame and toggles this object's sprite, its collider and its child sprite together,
 * so a hidden control cannot be clicked.
 */
using UnityEngine;
using System;

public class Back_level9 : MonoBehaviour {

	Main_9 Main_obj;
	Sprite Back_ray_hover,back_ray;
	Transform Child;
	int current_layer;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<SpriteRenderer> ().enabled = false;
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		Main_obj = Camera.main.GetComponent<Main_9> ();
		Child = gameObject.transform.GetChild (0);
		back_ray = Child.GetComponent <SpriteRenderer>().sprite;
		Back_ray_hover = Resources.Load<Sprite> ("Back_ray_hover");
	}

	void Update(){
		try{
			current_layer=Main_9.current;
			// The control is enabled for views 1, 2, 5, 6, 9, 12, 13 and from 15 up; view 0 and
			// the excluded views get no back control.
			if (current_layer >= 1 && current_layer!=4 && current_layer!=3 && current_layer!=7 && current_layer!=8 && current_layer!=10 && current_layer!=11 && current_layer!=14) {
				gameObject.GetComponent<SpriteRenderer> ().enabled = true;
				gameObject.GetComponent<BoxCollider2D> ().enabled = true;
				Child.GetComponent <SpriteRenderer> ().enabled = true;
				if (Input.GetKeyDown (KeyCode.Escape)) {
					Go_Back ();
				}
			} else {
				gameObject.GetComponent<SpriteRenderer> ().enabled = false;
				gameObject.GetComponent<BoxCollider2D> ().enabled = false;
				Child.GetComponent <SpriteRenderer> ().enabled = false;
			}
		} catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}
	void OnMouseUpAsButton()
	{
		Go_Back ();
	}
	void Go_Back()
	{
		try {
			// Parents are 1 or 2 to 0, 5 or 6 to 4, 9 to 8, and 12 or 13 to 11, using the value
			// Update last read. For any other value current is unchanged, but the view is still
			// redrawn.
			if (current_layer >= 1 && current_layer < 3) {
				Main_9.current = 0;
			}
			if (current_layer >= 5 && current_layer < 7) {
				Main_9.current = 4;
			}
			if (current_layer == 9) {
				Main_9.current = 8;
			}
			if (current_layer == 12 || current_layer==13) {
				Main_9.current = 11;
			}
			Main_obj.SetSprite ();
		}
		catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}
	void OnMouseOver()
	{
		gameObject.transform.GetChild (0).GetComponent <SpriteRenderer> ().sprite = Back_ray_hover;
	}
	void OnMouseExit()
	{
		gameObject.transform.GetChild (0).GetComponent <SpriteRenderer> ().sprite = back_ray;
	}
	
}
