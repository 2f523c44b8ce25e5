/*
 * Back button for the Main_6 scene. Update shows it and its child sprite while Main_6.current is
 * at least 1 and not 16. Escape or a click then steps the view back through Go_Back, and hovering
 * swaps the child to a sprite loaded from Resources.
 */
using UnityEngine;

public class Back_level6 : MonoBehaviour {

		Sprite Back_ray_hover, back_ray;
		Transform Child;
		int a;
		
		// Use this for initialization
		void Start () {
				
				gameObject.GetComponent<SpriteRenderer>().enabled = false;
				gameObject.GetComponent<BoxCollider2D> ().enabled = false;

				Child = gameObject.transform.GetChild(0);
				back_ray = Child.GetComponent<SpriteRenderer>().sprite;
				Back_ray_hover = Resources.Load<Sprite>("Back_ray_hover");
		}
		
		// Update is called once per frame
		void Update () {

				try{


				a = Main_6.current;
						if(a >= 1 && a!=16) {
								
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
				// Views 2 and 6 step back to 1 and 5. Every other nonzero view returns to 0, and 0
				// leaves current unchanged.
				if(a!=0 && a!=2 && a!=6)
						Main_6.current = 0;
				else if(a==2)
						Main_6.current = 1;
				else if(a==6)
						Main_6.current = 5;
				
				// The redraw runs even when current was not changed.
				Camera.main.GetComponent<Main_6>().SetSprite();
		}
		
		void OnMouseOver(){
				gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Back_ray_hover;
		}
		
		void OnMouseExit(){
				gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = back_ray;
		}

}
