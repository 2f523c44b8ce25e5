/*
 * Runs level 5 as a series of full-screen views: the static current indexes Layer_array, and
 * SetSprite hides every layer and shows only that one. Clicks on scene objects arrive through
 * Object_Listener events wired in delegate_management. Each handler reads progress flags, picks
 * the next view, may reveal or use up inventory items, then redraws. Inventory slots call
 * Circle_Hover to select or merge items, and Update watches the number boxes of view 15. Reaching
 * view 19 starts Level_clear, which saves progress and loads the level screen.
 */
using UnityEngine;
using System.Collections;

public class Main_5 : MonoBehaviour {

		/// <summary>
		/// Inventory items set in the Inspector. Handlers enable their sprites when found and
		/// Destroy them once used or merged.
		/// </summary>
		public GameObject broom_inventory, Screw_inventory, Woods_inventory, Hammer_inventory, Box;

		/// <summary>
		/// Five inventory slots found by name in Assignment; index is the slot number minus one.
		/// </summary>
		public GameObject[] circle_array;
		GameObject[] Layer_array;

		GameObject Web, Woods, oil, Chest, Steps, Web_2, broom, broom_4, Screw;
		/// <summary>
		/// Progress flags that only ever become true here; handlers combine them to choose which
		/// variant of a view to show.
		/// </summary>
		public bool web_destroyed, broom_instantiated, screw_instantiated, oil_rubbed, wood_instantiated, hammer_instantiated;
		/// <summary>
		/// Selection flags for the item in the highlighted slot, set by Circle_Hover and all
		/// cleared together by set_circle.
		/// </summary>
		public bool broom_selected, Screw_selected, Wood_selected, Hammer_selected, ham_scre_selected, woo_scre_ham_selected;
		bool wood_moved_1, wood_moved_2;

		/// <summary>
		/// Index of the visible view, shared with Back_level5, which reads it and resets it to 0.
		/// Being static it survives a scene reload, so Start puts it back to 0.
		/// </summary>
		public static int current;

		Sprite Circle_sprite, Circle_active, ham_scre, woo_scre_ham;

		/// <summary>
		/// Seconds since the scene started, sent as an event value by Level_clear.
		/// </summary>
		float levelTime = 0;
		private ChartboostSDK.CBLocation location = ChartboostSDK.CBLocation.LevelComplete;

		// Use this for initialization
		void Start () {
				try{


						current = 0;

						Circle_sprite = Resources.Load<Sprite>("Circle");
						Circle_active = Resources.Load<Sprite>("Circle_active");
						ham_scre = Resources.Load<Sprite>("Level5/ham_scre");
						woo_scre_ham = Resources.Load<Sprite>("Level5/woo_scre_ham");



						// Assignment must run first, because SetSprite and delegate_management use
						// the arrays and objects it finds.
						Assignment();

						SetSprite();

						delegate_management ();

						GameObject.Find("Sound_bg").GetComponent<AudioSource>().mute = false;
				}
				catch (System.Exception ex) {
						ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
				}



		}

		/// <summary>
		/// The five number boxes of view 15, spawned by delegate_13, read by Update and removed by
		/// destroy_box.
		/// </summary>
		GameObject[] box_array = new GameObject[5];

		// Update is called once per frame
		void Update () {

				levelTime += Time.deltaTime;

				try{
				if(current == 15){
				// GET INFO
				int[] information = new int[5];
				bool[] rotate = new bool[5];

				for(int i=0; i<5;++i){
					information[i] = box_array[i].GetComponent<Rotate_number>().number;

					// The solution needs every box's rotate flag false, so the flag is inverted
					// here.
					rotate[i] = !(box_array[i].GetComponent<Rotate_number>().rotate);

				}


				// CHECK RESULT
				if(information[0] == 8 && information[1] == 2 && information[2] == 3 && information[3] == 9 && information[4] == 5
					 && rotate[0] && rotate[1] && rotate[2] && rotate[3] && rotate[4] && oil_rubbed)
					{
						// Solved when the boxes read 8, 2, 3, 9, 5 in box_array order and
						// oil_rubbed is set. box() then moves on to view 16 one frame later.
						StartCoroutine(box());
					}


			}
				}
				catch (System.Exception ex) {
						ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
				}
		
		}

		public void SetSprite(){
				try{
						
						Disable_All_Sprite();

						// View N is the object named Layer(N+1), so current must stay within
						// 0..20.
						Layer_array[current].SetActive(true);
						
						if (current == 19) {
								// Only view 19 ends the level.
								StartCoroutine(Level_clear());
						}

				}
				catch (System.Exception ex) {
						ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
				}
		}

		void Disable_All_Sprite(){
			
				for (int i = 0; i < Layer_array.Length; ++i) { 

						// Skips any layer name the scene does not contain.
						if(Layer_array[i] != null)
								Layer_array[i].SetActive(false);
				}

		}

		void Assignment(){

				try{

				circle_array = new GameObject[5];

				circle_array[0] = GameObject.Find("Circle1");
				circle_array[1] = GameObject.Find("Circle2");
				circle_array[2] = GameObject.Find("Circle3");
				circle_array[3] = GameObject.Find("Circle4");
				circle_array[4] = GameObject.Find("Circle5");

				Layer_array = new GameObject[21];

				// Twenty-one views, Layer1 to Layer21, stored at indices 0 to 20.
				for (int i=0; i<Layer_array.Length; ++i)
						Layer_array[i] = GameObject.Find("Layer"+(i+1));


				Web = GameObject.Find("Web");
				Woods = GameObject.Find("Woods");
				oil = GameObject.Find("oil");
				Chest = GameObject.Find("Chest");
				Steps = GameObject.Find("Steps");
				Web_2 = GameObject.Find("Web_2");
				broom = GameObject.Find("broom");
				broom_4 = GameObject.Find("broom_4");
				Screw = GameObject.Find("Screw");

						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}





		}

		public void Circle_Hover(string a, bool enable){
				try{
					// && binds tighter than ||, so this reads as (Screw clicked with Hammer
					// selected) or (Hammer clicked with Screw selected). Either way the hammer is
					// used up and the screw item becomes the combined ham_scre item.
					if	(circle_array[int.Parse(a)-1].transform.GetChild(0).name.Contains("Screw") && Hammer_selected || 
								circle_array[int.Parse(a)-1].transform.GetChild(0).name.Contains("Hammer") && Screw_selected) {
							
							Destroy(Hammer_inventory);
							
							Screw_inventory.GetComponent<SpriteRenderer>().sprite = ham_scre;
							Screw_inventory.name = "ham_scre";
							
							set_circle();

					}

					else if(circle_array[int.Parse(a)-1].transform.GetChild(0).name.Contains("ham_scre") && Wood_selected ||
						circle_array[int.Parse(a)-1].transform.GetChild(0).name.Contains("Wood") && ham_scre_selected) {
						
						Destroy(Woods_inventory);
						
						Screw_inventory.GetComponent<SpriteRenderer>().sprite = woo_scre_ham;
						Screw_inventory.name = "woo_scre_ham";
						
						set_circle();
						
					}


					else {
					// Any other press clears all highlights first. enable is false when the slot
					// was already lit, so a second press only deselects. Example: pressing slot 2
					// holding the broom lights it and sets broom_selected; pressing it again
					// clears everything.
					set_circle();
						if(enable) {
					circle_array[int.Parse(a)-1].GetComponent<SpriteRenderer>().sprite = Circle_active;

					if(circle_array[int.Parse(a)-1].transform.GetChild(0).name.Contains("broom"))
							broom_selected = true;
					if(circle_array[int.Parse(a)-1].transform.GetChild(0).name.Contains("Screw"))
							Screw_selected = true;
					if(circle_array[int.Parse(a)-1].transform.GetChild(0).name.Contains("Wood"))
							Wood_selected = true;
					if(circle_array[int.Parse(a)-1].transform.GetChild(0).name.Contains("Hammer"))
							Hammer_selected = true;
					if(circle_array[int.Parse(a)-1].transform.GetChild(0).name.Contains("ham_scre"))
							ham_scre_selected = true;
					if(circle_array[int.Parse(a)-1].transform.GetChild(0).name.Contains("woo_scre_ham"))
							woo_scre_ham_selected = true;

									 								 }

								}
				}
				catch (System.Exception ex) {
						ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
				}

		}

		void delegate_management(){

				try{

				// One click handler per object or view layer. Layer_array[k] is view k, so a layer
				// handler only fires while that view is shown.
				Web.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_0;
				oil.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_1;
				Woods.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_2;
				Chest.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_3;
				Steps.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_4;

				Web_2.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_5_0;
				Layer_array[2].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_5_1;

				broom.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_6_0;
				broom_4.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_6_1;

				Screw.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_7_0;
				Layer_array[4].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_7_1;
				Layer_array[5].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_7_2;

				Layer_array[7].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_8;

				Layer_array[9].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_10;

				Layer_array[10].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_11;

				Layer_array[11].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_12;

				Layer_array[13].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_12_2;

				Layer_array[14].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_13;

				Layer_array[16].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_15;

				Layer_array[18].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate_17;
				}
				catch (System.Exception ex) {
						ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
				}



		}
		#region delegate area

		/// <summary>
		/// Web view from progress. Before the web is cleared it is 1, or 2 with the broom. After
		/// clearing it is 3, plus 1 for the broom and 2 for the screw; broom and screw together
		/// give 6.
		/// </summary>
		void delegate_0(){
						
				try{

						if(web_destroyed){

								if(broom_instantiated){
										if(screw_instantiated)
			current = 6;
										else
			current = 4;
								}
								else {
										if(screw_instantiated)
												current = 5;
										else
												current = 3;



								}

						}

						else {
								if(broom_instantiated)
					current  = 2;
								else
					current = 1;

						}


		SetSprite();
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
		}
		
		/// <summary>
		/// Oil view: 8 once the oil is rubbed, otherwise 7.
		/// </summary>
		void delegate_1(){
			
			try{
			
			if(oil_rubbed)
					current = 8;
			else	
					current = 7;
			
		SetSprite();
				}
				catch (System.Exception ex) {
						ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
				}
	}

		/// <summary>
		/// Woods view goes 9, 10, 11 as the wood is moved twice, and 13 once the wood item has been
		/// taken.
		/// </summary>
		void delegate_2(){
				try{

						if(wood_instantiated)
								current = 13;
						else if(wood_moved_2)
								current = 11;
						else if(wood_moved_1)
								current = 10;
						else
								current  = 9;



		SetSprite();
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}

		/// <summary>
		/// Chest view: 17 once the hammer is held, otherwise 14, where delegate_13 opens the box
		/// puzzle.
		/// </summary>
		void delegate_3(){
				try{

						if(hammer_instantiated)
								current = 17;
						else
								current = 14;

		SetSprite();
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}

		void delegate_4(){
				try{

						
								current = 18;
						
						SetSprite();
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}

		/// <summary>
		/// Clearing the web jumps to the cleared web view and hides the Layer_1 child of view 0, so
		/// the start view stops showing the web. delegate_5_1 does the same for a click on view 2.
		/// </summary>
		void delegate_5_0(){
			
			try{
			
			if(broom_instantiated)
					current = 4;
			else
					current = 3;
			
			web_destroyed = true;
						Layer_array[0].transform.FindChild("Layer_1").gameObject.SetActive(false);
			SetSprite();
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}
				

		void delegate_5_1(){
			
			try{
			
			 	if(broom_instantiated)
					current = 4;
			else
					current = 3;
						
						web_destroyed = true;
						Layer_array[0].transform.FindChild("Layer_1").gameObject.SetActive(false);
			SetSprite();
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}

		/// <summary>
		/// Broom taken before the web is cleared: stay on view 2; delegate_process(5) shows the
		/// broom item and redraws.
		/// </summary>
		void delegate_6_0(){

				try{

						current = 2;						
				delegate_process(5);
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}
		
		/// <summary>
		/// Broom taken from the cleared web (broom_4): view 4, then the broom item is revealed.
		/// </summary>
		void delegate_6_1(){
			
			try{
			
					current = 4;
			          		
				delegate_process(5);
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}

		/// <summary>
		/// Screw taken: view 6 if the broom is already held, else 5; delegate_process(6) reveals
		/// the screw item.
		/// </summary>
		void delegate_7_0(){
				
				try{
				
						if(broom_instantiated)
								current = 6;
						else
								current = 5;

				delegate_process(6);
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}
		
		/// <summary>
		/// A click on view 4 (broom held) takes the screw and gives view 6.
		/// </summary>
		void delegate_7_1(){
			
			try{

					current = 6;	
			delegate_process(6);
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}

		/// <summary>
		/// A click on view 5 (screw held) takes the broom and gives view 6.
		/// </summary>
		void delegate_7_2(){
			
			try{
			
							current = 6;
			delegate_process(5);
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}

		void delegate_8(){
			
			try{
			
			// Only with the broom selected does the click rub the oil, use up the broom and clear
			// the selection. Otherwise view 7 is just redrawn.
			if(broom_selected){
					current = 8;
					oil_rubbed = true;
					Destroy(broom_inventory);
					set_circle();
										}
			SetSprite();
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}

		void delegate_10(){
			
			try{
			
					current = 10;
				// First wood move: view 9 to 10; delegate_2 then reopens at 10.
				wood_moved_1 = true;
			
		SetSprite();
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}
		
		void delegate_11(){
			
			try{
			
					current = 11;
				// Second wood move: view 10 to 11.
				wood_moved_2 = true;
						
		SetSprite();
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}

		/// <summary>
		/// Third step on the woods: view 12, and the wood item appears with its selection
		/// animation.
		/// </summary>
		void delegate_12(){
			
			try{
			
					current = 12;
			Woods_inventory.GetComponent<SpriteRenderer>().enabled = true;
			Woods_inventory.GetComponent<SelectObjects>().SelectAnimation();
				wood_instantiated = true;
		SetSprite();
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}

		void delegate_12_2(){
			
			try{
			
			// Click on view 13 goes back to view 12.
			current = 12;
		SetSprite();
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}


		/// <summary>
		/// Opens the box puzzle (view 15) and spawns boxes only into empty slots. Unity's ==
		/// reports destroyed boxes as null, so reopening after destroy_box spawns a fresh set at x
		/// = -2.9, -1.35, 0.2, 1.75, 3.3. The Quaternion takes raw x, y, z, w components, not Euler
		/// angles.
		/// </summary>
		void delegate_13(){
			
			try{
			
					current = 15;
			
			for(int i=0; i<5; ++i){
				if(box_array[i]==null)
					box_array[i] = Instantiate(Box, 
						new Vector3(i*1.55f-2.9f, 0.13f, 2.07f), 
            new Quaternion(0,180,0,0)) as GameObject;
			}
	
		SetSprite();
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
	}

		/// <summary>
		/// Click on view 16 after the puzzle: reveals the hammer item and moves to view 17.
		/// </summary>
		void delegate_15(){

				try{

						current = 17;
						
						
						Hammer_inventory.GetComponent<SpriteRenderer>().enabled = true;
						Hammer_inventory.GetComponent<SelectObjects>().SelectAnimation();
						hammer_instantiated = true;
						SetSprite();
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
		}

		void delegate_17(){
				
				try{
						
						// Only the fully merged woo_scre_ham item works here. It is used up and
						// view 19 is reached, which SetSprite turns into Level_clear.
						if(woo_scre_ham_selected){
								current = 19;
								
		Destroy(Screw_inventory);
		set_circle();
								}
						SetSprite();
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
		}

		#endregion

		/// <summary>
		/// Shared by the pickup handlers: 0 to 4 repeat the view choices of delegate_0 to
		/// delegate_4, 5 reveals the broom and 6 the screw. Any other input does nothing, not even
		/// a redraw.
		/// </summary>
		void delegate_process(int input) {

				try{
						if (input == 0) {
				if(web_destroyed){
						if(broom_instantiated){
								if(screw_instantiated)
									current = 6;
										else
											current = 4;
						}
						else {
								if(screw_instantiated)
									current = 5;
			else
									current = 3;

						}
						
				}
				
				else {
						if(broom_instantiated)
							current  = 2;
		else
							current = 1;
						
				}
		SetSprite();
			  }
		
				else if (input == 1) {
			if(oil_rubbed)
					current = 8;
			else	
					current = 7;
			
		SetSprite();
				}
				

				else if (input == 2) {
						
						if(wood_instantiated)
								current = 13;
						else if(wood_moved_2)
								current = 11;
						else if(wood_moved_1)
								current = 10;
						else
								current  = 9;
						
						
						
		SetSprite();
				}
				
				else if (input == 3) {
						
						if(hammer_instantiated)
								current = 17;
						else
								current = 14;
						
		SetSprite();
				}
				
				else if (input == 4) {
						
						
						current = 18;
						
						
		SetSprite();
				}
				
				else if (input == 5) {
						broom_inventory.GetComponent<SpriteRenderer>().enabled = true;
						broom_inventory.GetComponent<SelectObjects>().SelectAnimation();
						broom_instantiated = true;
						SetSprite();
				}
				
				else if (input == 6) {
						
						Screw_inventory.GetComponent<SpriteRenderer>().enabled = true;
						Screw_inventory.GetComponent<SelectObjects>().SelectAnimation();
						screw_instantiated = true;
						SetSprite();
				}
		}
				catch (System.Exception ex) {
						ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
				}







}

		/// <summary>
		/// Unhighlights every slot and clears all six selection flags; called whenever a selection
		/// is used, merged or changed.
		/// </summary>
		void set_circle() {
				try{

						for(int i=0; i<circle_array.Length; ++i) {
				circle_array[i].GetComponent<SpriteRenderer>().sprite = Circle_sprite;
								}
		

				broom_selected = false;
				Screw_selected = false;
				Wood_selected = false;
				Hammer_selected = false;
				ham_scre_selected = false;
				woo_scre_ham_selected = false;

						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}



		}

		/// <summary>
		/// Destroy takes effect at the end of the frame; the array keeps the references, which then
		/// compare equal to null.
		/// </summary>
		public void destroy_box(){

				for(int i=0; i<5; ++i)
						Destroy(box_array[i]);

		}
		/// <summary>
		/// Waits one frame, then leaves the solved puzzle for view 16 and removes the boxes.
		/// </summary>
		IEnumerator box() {
				
				yield return 0;
				
				
				current = 16;
				
			destroy_box();
			SetSprite();
				
		}

		IEnumerator Level_clear(){

				GA.API.Design.NewEvent("Level_5_Time", levelTime);
				GA.API.Design.NewEvent("Level_5_Clear");


				Debug.Log("Check Level 5 clear");

				// View 19 stays on screen for two seconds before progress is saved.
				yield return new WaitForSeconds(2);
				
				PlayerPrefs.SetInt("curr_level", 6);
				Home.level_clear = true;
				Home.curr_level = 6;
				
				// Raises max_level only when it is exactly 5, so a higher stored value is kept.
				if(PlayerPrefs.GetInt("max_level") == 5){
						
						PlayerPrefs.SetInt("max_level", 6);
				}
				
				// Shows a cached Chartboost interstitial if one exists; otherwise requests one to
				// be cached.
				if (ChartboostSDK.Chartboost.hasInterstitial(location)) {
						ChartboostSDK.Chartboost.showInterstitial(location);
				} else {
						ChartboostSDK.Chartboost.cacheInterstitial(location);
				}

				Application.LoadLevel ("Level_Screen");

		}
}
