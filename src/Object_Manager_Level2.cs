/*
 * Attaches click handlers to scene objects through each object's Object_Listener event. Each
 * handler picks the next view from the current view or from Main_2's flags, sets
 * Gameplay_2.current, and calls SetSprite to redraw. These handlers, together with
 * Main_2.SetSprite, form the level's navigation graph. They expect Main_2 on the main camera, and
 * every assigned object must carry an Object_Listener, or Start throws.
 */
using UnityEngine;

public class Object_Manager_Level2 : MonoBehaviour
{

	public	GameObject Bed;
	public	GameObject box;
	public	GameObject Candle;
	public	GameObject Door;
	public	GameObject image;
	public	GameObject shelf;
	public	GameObject stick;
	public	GameObject Layer4;
	public	GameObject Layer5;
	public	GameObject Layer7;
	public	GameObject Layer8;
	public	GameObject Layer9;
	public	GameObject Layer10;
	public	GameObject Layer12;
	
	public	GameObject Layer13;
	public	GameObject Layer16;
	
	public	GameObject Layer17;
	public	GameObject Layer19;
	public	GameObject Layer22;

	void Start ()
	{
			// Goes to view 15 once the torn object has been spawned, otherwise to view 13. It does
			// not check the current view.
			box.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			if (Camera.main.GetComponent <Main_2>().torn_instantiated) {
				Gameplay_2.current = 15;
			} else {
				Gameplay_2.current = 13;
			}
			Camera.main.GetComponent <Main_2>().SetSprite ();
		};
			// Responds only in the Layer1 views 0, 3 and 7, and ignores clicks elsewhere.
			Bed.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			if (Gameplay_2.current == 0 || Gameplay_2.current == 3 || Gameplay_2.current == 7) {
				Gameplay_2.current = 4;
				Camera.main.GetComponent <Main_2>().SetSprite ();
			}
		};
		// Goes to view 8 before the lit candle is used. After that it goes to view 9, or to view
		// 16 once number_got is set.
		Candle.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
		
			if (Camera.main.GetComponent <Main_2>().change_sprite_layer1) {
				if(Camera.main.GetComponent <Main_2>().number_got){
                Gameplay_2.current = 16;
				}else{
                Gameplay_2.current = 9;
				}
			} else {
				Gameplay_2.current = 8;
			}
			Camera.main.GetComponent <Main_2>().SetSprite ();
				
		};
		// Goes to view 22 after the lit candle is used, otherwise to view 20.
		Door.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
		
			if (Camera.main.GetComponent <Main_2>().change_sprite_layer1) {
				Gameplay_2.current = 22;

			} else {
				Gameplay_2.current = 20;
			}
			Camera.main.GetComponent <Main_2>().SetSprite ();
		};
		// Goes to view 12 once the key has been spawned, otherwise to view 10.
		image.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			if (Camera.main.GetComponent <Main_2>().key_instantiated) {
				Gameplay_2.current = 12;
				
			} else {
				Gameplay_2.current = 10;
			}
			Camera.main.GetComponent <Main_2>().SetSprite ();
		};
		// The three checks run in order. Each one sets current to 1 or 2, which no later check
		// matches, so each click redraws at most once.
		shelf.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			if (Gameplay_2.current == 0) {
				if (Camera.main.GetComponent <Main_2>().stick_instantiated) {
					Gameplay_2.current = 2;
				} else {
					Gameplay_2.current = 1;
				}
				Camera.main.GetComponent <Main_2>().SetSprite ();
			}
			if (Gameplay_2.current == 3) {
				Gameplay_2.current = 2;
				Camera.main.GetComponent <Main_2>().SetSprite ();
			}
			if (Gameplay_2.current == 7) {
				if (Camera.main.GetComponent <Main_2>().stick_instantiated) {
					Gameplay_2.current = 2;
				} else {
					Gameplay_2.current = 1;
				}
				Camera.main.GetComponent <Main_2>().SetSprite ();
			}
		};
		stick.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			if (Gameplay_2.current == 1) {
				Gameplay_2.current = 2;
				Camera.main.GetComponent <Main_2>().SetSprite ();
			}
		};
		// Skips view 5 and goes straight to view 6 when the candle has already been spawned.
		Layer4.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			if (Gameplay_2.current == 4) {
				if (Camera.main.GetComponent <Main_2>().candle_instantiated) {
				Gameplay_2.current = 6;	
				} else {
				Gameplay_2.current = 5;	
				}
				Camera.main.GetComponent <Main_2>().SetSprite ();
			}
		};
		Layer5.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			if (Gameplay_2.current == 5) {
				Gameplay_2.current = 6;
				Camera.main.GetComponent <Main_2>().SetSprite ();
			}
		};
		// Moves on only while the lit candle is the selected item.
		Layer7.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			if (Camera.main.GetComponent <Main_2>().lighted_selected) {
				Gameplay_2.current = 9;
				Camera.main.GetComponent <Main_2>().SetSprite ();
			}
		};
		Layer8.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			if (Camera.main.GetComponent <Main_2>().torn_selected) {
				Gameplay_2.current = 16;
				Camera.main.GetComponent <Main_2>().SetSprite ();
			}
		};
		Layer9.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			if (Camera.main.GetComponent <Main_2>().stick_selected) {
				Gameplay_2.current = 11;
				Camera.main.GetComponent <Main_2>().SetSprite ();
			}
		};
		Layer10.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			Gameplay_2.current = 12;
			Camera.main.GetComponent <Main_2>().SetSprite ();
		};
		// Without the key selected, current stays the same and the view is simply redrawn.
		Layer12.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			if (Camera.main.GetComponent <Main_2>().key_selected) {
				Gameplay_2.current = 14;
				
			}
				Camera.main.GetComponent <Main_2>().SetSprite ();
		};
		Layer13.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			Gameplay_2.current = 15;
			Camera.main.GetComponent <Main_2>().SetSprite ();
		};
		// Opens view 23, where SetSprite spawns the digit boxes.
		Layer16.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			Gameplay_2.current = 23;
			Camera.main.GetComponent <Main_2>().SetSprite ();
		};
		Layer17.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			Gameplay_2.current = 19;
			Camera.main.GetComponent <Main_2>().SetSprite ();
		};
		// Views 19 and 22 both need gold selected to reach view 21, which clears the level.
		Layer19.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			if (Camera.main.GetComponent <Main_2>().gold_selected) {
				Gameplay_2.current = 21;
			}
			Camera.main.GetComponent <Main_2>().SetSprite ();
		};
		Layer22.GetComponent <Object_Listener> ().OnObjectOnMouseUpAsButton += delegate { 
			if (Camera.main.GetComponent <Main_2>().gold_selected) {
				Gameplay_2.current = 21;
			}
			Camera.main.GetComponent <Main_2>().SetSprite ();
		};
	}
}
