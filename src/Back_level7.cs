/*
 * Shows a back button and its child ray sprite while Main_7.current is 1 or more (but not 20). A
 * click or Escape moves Main_7.current to a parent screen and asks Main_7 to redraw. Layers 9 and
 * 18 go to 16, layer 11 goes to 10 after destroy_box, and any other positive layer goes to 0.
 */
using UnityEngine;

public class Back_level7 : MonoBehaviour {
	
	Main_7 Main_obj;
	Sprite Back_ray_hover, back_ray;
	Transform Child;
	int current_layer;
	
	// Use this for initialization
	void Start () {
		// Hidden until Update sees a layer of 1 or more; disabling the collider also stops mouse
		// clicks from reaching this object.
		this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
		this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
		
		Main_obj = Camera.main.GetComponent<Main_7>();
		
		Child = this.gameObject.transform.GetChild(0);
		back_ray = Child.GetComponent<SpriteRenderer>().sprite;
		Back_ray_hover = Resources.Load<Sprite>("Back_ray_hover");
	}
	
	// Update is called once per frame
	void Update () {
		try{
		current_layer = Main_7.current;
		if (current_layer >= 1 && current_layer != 20) {
			this.gameObject.GetComponent<SpriteRenderer>().enabled=true;
			this.gameObject.GetComponent<BoxCollider2D>().enabled=true;
			Child.GetComponent<SpriteRenderer>().enabled = true;
			// Escape is ignored while page_selected is true on the camera's Main_7.
			if (Input.GetKeyDown(KeyCode.Escape) && Camera.main.GetComponent<Main_7>().page_selected == false) {
				Go_Back();
			}
		}
		else {
			this.gameObject.GetComponent<SpriteRenderer>().enabled=false;
			this.gameObject.GetComponent<BoxCollider2D>().enabled=false;
			Child.GetComponent<SpriteRenderer>().enabled = false;
		}
		}catch(System.Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}

	void OnMouseUpAsButton() {
		Go_Back();
	}

	/// <summary>
	/// Branches on current_layer as stored by the last Update, not on a fresh read of
	/// Main_7.current.
	/// </summary>
	void Go_Back() {
		try{
		if (current_layer == 9 || current_layer == 18) {
			Main_7.current = 16;
		}
		else if (current_layer == 11) {
			Main_7.current = 10;
			Main_obj.destroy_box();
		}
		else if (current_layer >= 1) {
			Main_7.current = 0;
		}		
		Main_obj.SetSprite();
		}catch(System.Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}

	void OnMouseOver() {
		// Hover swap; OnMouseExit restores the original sprite cached in Start.
		this.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Back_ray_hover;
	}

	void OnMouseExit() {
		this.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = back_ray;
	}
}
