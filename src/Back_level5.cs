/*
 * Shows a back button while Main_5 is past its start view, and returns there on click or Escape.
 * Update toggles the sprite, collider and child sprite together from the static Main_5.current.
 * The child sprite switches to a hover image while the pointer is over it.
 */
using UnityEngine;

public class Back_level5 : MonoBehaviour {

		Main_5 Main_obj;
		Sprite Back_ray_hover, back_ray;
		Transform Child;
		/// <summary>
		/// Last Main_5.current value read by Update. Go_Back decides from this copy, not from a
		/// fresh read.
		/// </summary>
		int a;
	
		// Use this for initialization
		void Start () {

				gameObject.GetComponent<SpriteRenderer>().enabled = false;
				gameObject.GetComponent<BoxCollider2D> ().enabled = false;
				Main_obj = Camera.main.GetComponent<Main_5>();

				Child = gameObject.transform.GetChild(0);
				back_ray = Child.GetComponent<SpriteRenderer>().sprite;
				Back_ray_hover = Resources.Load<Sprite>("Back_ray_hover");
		}
		
		// Update is called once per frame
		void Update () {

				try{
						a = Main_5.current;
						// The button is hidden at 0 (the start view) and at 16 and 19. With the
						// collider off, clicks cannot reach OnMouseUpAsButton.
						if(a >= 1 && a!=16 && a!=19) {

								gameObject.GetComponent<SpriteRenderer>().enabled = true;
								gameObject.GetComponent<BoxCollider2D> ().enabled = true;

								Child.GetComponent<SpriteRenderer>().enabled = true;

				if(Input.GetKeyDown(KeyCode.Escape)){
						Go_Back();
				}

						}
						else {
								gameObject.GetComponent<SpriteRenderer>().enabled = false;
								gameObject.GetComponent<BoxCollider2D> ().enabled = false;
								Child.GetComponent<SpriteRenderer>().enabled = false;


						}
				}
				catch (System.Exception ex) {
						ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
				}
		
		}

		void OnMouseUpAsButton(){

				Go_Back();
		}

		void Go_Back(){
		try{

				// View 15 is the number-box puzzle, so the five spawned boxes are removed before
				// leaving it.
				if(a==15)
						Camera.main.GetComponent<Main_5>().destroy_box();

		if(a>=1 && a!=16 && a!=19)
				{ web_manage();
						
				}
				Main_obj.SetSprite();

				}
				catch (System.Exception ex) {
						ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
				}

		}

		void web_manage(){
						// Sets only the shared index; the caller must still call SetSprite to
						// redraw.
						Main_5.current = 0;
		}

		void OnMouseOver(){
				gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Back_ray_hover;
		}

		void OnMouseExit(){
				gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = back_ray;
		}


}
