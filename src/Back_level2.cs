/*
 * Shows a back button over the views that have a parent view, and steps the shared view number
 * back one level. Update reads Gameplay_2.current each frame and enables or hides the button's
 * renderer, collider and child sprite. A click or the Escape key calls Go_Back, which maps the
 * view to its parent view. Go_Back then asks Main_2 to redraw through SetSprite. Hovering swaps
 * the child's sprite and leaving restores it.
 */
using UnityEngine;

public class Back_level2 : MonoBehaviour {


	private Main_2 Main_obj;
	private Sprite Back_ray_hover,back_ray;
	private Transform Child;
	private int view;
	/// <summary>
	/// Static flag that Start resets to false; Layer16 destroys its boxes when it sees it true and
	/// then clears it.
	/// </summary>
	public static bool back_layer16;
	// Use this for initialization
	void Start () {
		// The button starts hidden until Update sees a view that has a way back.
		gameObject.GetComponent<SpriteRenderer>().enabled =false;
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		Main_obj = Camera.main.GetComponent<Main_2>();
		Child = gameObject.transform.GetChild(0);
		back_ray = Child.GetComponent<SpriteRenderer>().sprite;
		// Loaded from a Resources folder; the child's starting sprite is kept in back_ray so
		// OnMouseExit can restore it.
		Back_ray_hover = Resources.Load<Sprite>("Back_ray_hover");
		back_layer16 = false;
	}
	
	// Update is called once per frame
	void Update () {

		try{
			view = Gameplay_2.current;
			// Only these views show the button and accept Escape; others, such as 0, 3, 7 and 18,
			// hide it.
			if(view == 1 || view == 2 || view == 4 || view == 5 || view == 6 || view == 8 || view == 9 || view == 10 || view == 12 || view == 13 || view == 15 || view == 16 || view == 17  || view == 19 || view == 20 || view == 22 || view == 23){
				gameObject.GetComponent<SpriteRenderer>().enabled = true;
				gameObject.GetComponent<BoxCollider2D>().enabled = true;
				Child.GetComponent<SpriteRenderer>().enabled = true;

				if(Input.GetKeyDown(KeyCode.Escape)){
					Go_Back();
				}
			}else{
				gameObject.GetComponent<SpriteRenderer>().enabled =false;
				gameObject.GetComponent<BoxCollider2D>().enabled = false;
				Child.GetComponent<SpriteRenderer>().enabled = false;
			}
		}
		catch(System.Exception e){
			ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
		}
	
	}
	void OnMouseUpAsButton(){
		Go_Back();
	}
	/// <summary>
	/// Uses the view cached by the last Update. Each if is tested in turn, so a view matched by
	/// none leaves current unchanged, but SetSprite still runs.
	/// </summary>
	void Go_Back(){
		try{
			if (view == 1){
				Gameplay_2.current = 0;
			}
			
			if(view == 2){
				Gameplay_2.current = 3;
			}
			
			if( view == 6){
				Gameplay_2.current = 4;
			}
			if( view == 12  || view == 15 || view == 16 || view == 19){
				Gameplay_2.current = 0;
			}
			// View 4 returns to 3 when Main_2 reports stick_instantiated, otherwise to 0; view 17
			// below picks 2 or 1 the same way.
			if( view == 4){
				if(Main_obj.stick_instantiated){
					Gameplay_2.current = 3;
				}else{
					Gameplay_2.current = 0;
				}
			}
			if(view == 5){
				Gameplay_2.current = 4;
			}
			if(view == 8 || view == 9  || view == 10 || view == 13|| view == 20 || view == 22){
				Gameplay_2.current = 0;
			}
			if(view == 17){
				if(Main_obj.stick_instantiated){
					Gameplay_2.current = 2;
				}else{
					Gameplay_2.current = 1;
				}
			}
			if(view == 23){
				Gameplay_2.current = 17;
				Main_obj.destroy_box();
			}
			
			Main_obj.SetSprite();
		}
		catch(System.Exception e){
			ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
		}
	}
	void OnMouseOver(){
		gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Back_ray_hover;
	}
	void OnMouseExit(){
		gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = back_ray;
	}
}
