/*
 * Runs a view-switching level. Clicking scene objects sets the static index current, and SetSprite
 * then shows only the matching Layer object, while five inventory circles hold items that can be
 * selected and used. Start must find every object before SetSprite and the click handlers run,
 * since both index the arrays filled by Assignment. Flags such as magnet_instantiated, and
 * sack_index, remember what has been taken or opened, so repeat clicks lead to later views.
 * Reaching view 12 starts Level_clear, which saves progress and loads the level screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;

public class Main_8 : MonoBehaviour {

	public GameObject Skull_bg;
	public GameObject Magnet_3d;
	GameObject Page, Magnet,Sack,Image,Chest,Point1,Point2;
	GameObject magnet_inventory,crowbar_inventory,Key_inventory;
	public GameObject[] circle_array;
	GameObject[] Layer_array;
	bool magnet_instantiated,skull_instantiated,crowbar_instantiated, magnet_selected,key_selected,crowbar_selected;
	bool point1_open,point2_open;
	/// <summary>
	/// Index into Layer_array, where slot i holds the object named Layer(i+1); it is static, so
	/// Start resets it.
	/// </summary>
	public static int current;
	/// <summary>
	/// Goes 0, 1, 2 as the sack views are opened, so the sack click returns to the furthest sack
	/// view reached.
	/// </summary>
	int sack_index;
	Sprite Circle_sprite,Circle_active;
	public Sprite Layer13,Layer14;
	float levelTime;
	CBLocation location = CBLocation.LevelComplete;

	// Use this for initialization
	void Start () {
		try {
			current = 0;
			Circle_sprite = Resources.Load<Sprite>("Circle");
			Circle_active = Resources.Load <Sprite> ("Circle_active");
			Assignment ();
			SetSprite ();
			delegate_management ();
			GameObject.Find ("Sound_bg").GetComponent<AudioSource> ().mute = false;
		} catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}

	void Update(){
		levelTime = levelTime + Time.deltaTime;
	}

	public void SetSprite()
	{
		try {
			Disable_All_Sprite ();
			// current must be within 0..12; for example, 12 shows Layer13, the last view.
			Layer_array [current].SetActive (true);
			if(current == 12)
			{
				StartCoroutine(Level_clear());
			}
		} catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}
	void Disable_All_Sprite()
	{
		try {
			for (int i = 0; i < Layer_array.Length; i++) {
				if (Layer_array [i] != null) {
					Layer_array [i].SetActive (false);
				}
			}
		} catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}
	public void Circle_Hover(string str,bool enable)
	{
		try {
			// Clearing first means at most one circle is highlighted and one selection flag set;
			// with enable false the call only deselects.
			set_circle();
			if (enable) {
				// str is the 1-based slot number, so "3" addresses circle_array[2]; the item is
				// judged by the name of that slot's first child.
				circle_array [int.Parse (str) - 1].GetComponent<SpriteRenderer> ().sprite = Circle_active;

				if (circle_array [int.Parse (str) - 1].transform.GetChild (0).name.Contains ("magnet")) {
					magnet_selected = true;
					// In view 10 a selected magnet is used at once: Magnet_3d appears and the
					// inventory item is removed.
					if(current==10)
					{
						Magnet_3d.SetActive(true);
						Destroy(magnet_inventory);
						set_circle();
					}
				}
				if (circle_array [int.Parse (str) - 1].transform.GetChild (0).name.Contains ("crowbar")) {
					crowbar_selected = true;
				}
				if (circle_array [int.Parse (str) - 1].transform.GetChild (0).name.Contains ("Key")) {
					key_selected = true;
				}
			} 
		} catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}

	}
	void set_circle()
	{
		try {
			for (int i = 0; i < circle_array.Length; i++) {
				circle_array [i].GetComponent<SpriteRenderer> ().sprite = Circle_sprite;
			}
			magnet_selected = false;
			key_selected = false;
			crowbar_selected = false;
		} catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}
	void delegate_management()
	{
		try {
			Page.GetComponent<Object_Listener> ().OnObjectOnMouseUpAsButton += delegate() {
				current = 1;
				SetSprite ();
			};
			Magnet.GetComponent<Object_Listener> ().OnObjectOnMouseUpAsButton += delegate() {
				// Once the magnet has been taken, its pickup view is skipped and view 3 is shown
				// directly.
				if (magnet_instantiated) {
					current = 3;
				} else {
					current = 2;
				}
				SetSprite ();
			};
			Layer_array [2].GetComponent<Object_Listener> ().OnObjectOnMouseUpAsButton += delegate() {
				current = 3;
				magnet_instantiated = true;
				magnet_inventory.GetComponent<SpriteRenderer> ().enabled = true;
				magnet_inventory.AddComponent<SelectObjects>();
				magnet_inventory.GetComponent<SelectObjects>().SelectAnimation();
				SetSprite ();
			};
			Chest.GetComponent<Object_Listener> ().OnObjectOnMouseUpAsButton += delegate() {
				// The chest scene depends on what is already taken: both skull and crowbar go to
				// 7, skull only to 6, crowbar only or a chest opened with the key to 5, neither to 4.
				if (skull_instantiated && crowbar_instantiated) {
					current = 7;
				} else if (skull_instantiated) {
					current = 6;
				} else if (crowbar_instantiated || Key_inventory == null) {
					current = 5;
				} else {
					current = 4;
				}
				SetSprite ();
			};
			Layer_array [4].GetComponent<Object_Listener> ().OnObjectOnMouseUpAsButton += delegate() {
				if(key_selected)
				{
					// The skull4 preference outlasts the session. If it is already 1, opening the
					// chest with the key goes straight to view 6; the key is consumed either way.
					if (PlayerPrefs.GetInt ("skull4") == 1) {
						current = 6;
						skull_instantiated = true;
					}
					else{
						current=5;
					}
					Destroy(Key_inventory);
				}
				SetSprite ();
			};
			Layer_array [5].GetComponent<Object_Listener> ().OnObjectOnMouseUpAsButton += delegate() {
				current = 6;
				// The skull effect and skull_instantiated apply only on the click that first sets
				// skull4.
				if (PlayerPrefs.GetInt ("skull4") != 1) {
					PlayerPrefs.SetInt ("skull4", 1);
					Skull_bg.GetComponent<Skull_Script>().Skull_effect();
					skull_instantiated = true;
				}
				SetSprite ();
			};
			Layer_array [6].GetComponent<Object_Listener> ().OnObjectOnMouseUpAsButton += delegate() {
				current = 7;
				crowbar_inventory.GetComponent<SpriteRenderer> ().enabled = true;
				crowbar_inventory.AddComponent<SelectObjects>();
				crowbar_inventory.GetComponent<SelectObjects>().SelectAnimation();
				crowbar_instantiated = true;
				SetSprite ();
			};
			Sack.GetComponent<Object_Listener> ().OnObjectOnMouseUpAsButton += delegate() {
				// sack_index values 0, 1 and 2 give views 8, 9 and 10; returning to view 10 with
				// the magnet selected uses it.
				current = 8+sack_index;
				if(magnet_selected && sack_index==2)
				{
					Magnet_3d.SetActive(true);
					Destroy(magnet_inventory);
					set_circle();
				}
				SetSprite ();
			};
			Layer_array [8].GetComponent<Object_Listener> ().OnObjectOnMouseUpAsButton += delegate() {
				current = 9;
				sack_index=1;
				SetSprite ();
			};
			Layer_array [9].GetComponent<Object_Listener> ().OnObjectOnMouseUpAsButton += delegate() {
				current = 10;
				sack_index=2;
				if(magnet_selected)
				{
					Magnet_3d.SetActive(true);
					Destroy(magnet_inventory);
					set_circle();
				}
				SetSprite ();
			};
			Image.GetComponent<Object_Listener> ().OnObjectOnMouseUpAsButton += delegate() {
				current = 11;
				SetSprite ();
			
			};
			Point1.GetComponent<Object_Listener> ().OnObjectOnMouseUpAsButton += delegate() {
				// Both points need the crowbar selected. The first one opened swaps the Layer12
				// sprite to show that side open; the second finishes at view 12 and consumes the
				// crowbar.
				if (crowbar_selected) {
					point1_open = true;
					if (point2_open) {
						current = 12;
						Destroy (crowbar_inventory);
					} else {
						Layer_array [11].GetComponent<SpriteRenderer> ().sprite = Layer13;
					}
					SetSprite ();
				}
			};
			Point2.GetComponent<Object_Listener> ().OnObjectOnMouseUpAsButton += delegate() {
				if (crowbar_selected) {
					point2_open = true;
					if (point1_open) {
						current = 12;
						Destroy (crowbar_inventory);
					} else {
						Layer_array [11].GetComponent<SpriteRenderer> ().sprite = Layer14;
					}
					SetSprite ();
				}
			};
		} catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}

	void Assignment()
	{
		try {
			// Five slots, Circle1 to Circle5; Circle_Hover relies on slot n sitting at index n-1.
			circle_array = new GameObject[5];
			circle_array [0] = GameObject.Find ("Circle1");
			circle_array [1] = GameObject.Find ("Circle2");
			circle_array [2] = GameObject.Find ("Circle3");
			circle_array [3] = GameObject.Find ("Circle4");
			circle_array [4] = GameObject.Find ("Circle5");
			Layer_array = new GameObject[13];
			for (int i = 0; i < Layer_array.Length; i++) {
				Layer_array [i] = GameObject.Find ("Layer" + (i + 1));
			}
			magnet_inventory = GameObject.Find ("magnet_inventory");
			crowbar_inventory = GameObject.Find ("crowbar_inventory");
			Key_inventory = GameObject.Find ("Key_inventory");
			Page = GameObject.Find ("Page");
			Magnet = GameObject.Find ("Magnet");
			Sack = GameObject.Find ("Sack");
			Image = GameObject.Find ("Image");
			Chest = GameObject.Find ("Chest");
			Point1 = GameObject.Find ("Point1");
			Point2 = GameObject.Find ("Point2");
			// Magnet_3d is set in the Inspector and stays hidden until the magnet is used.
			Magnet_3d.SetActive (false);
		} catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}

	IEnumerator Level_clear()
	{
		// Sends the elapsed time accumulated in Update, plus a clear event, to the analytics API.
		GA.API.Design.NewEvent("Level_8_Time",levelTime);
		GA.API.Design.NewEvent("Level_8_Clear");
		Debug.Log ("Check Level 8 clear");
		// The two-second wait keeps the final view on screen before leaving.
		yield return new WaitForSeconds (2f);
		PlayerPrefs.SetInt("curr_level",9);
		Home.level_clear = true;
		Home.curr_level = 9;
		// max_level is raised only from exactly 8, so a replay by a player further ahead keeps
		// their higher value.
		if(PlayerPrefs.GetInt("max_level") == 8)
		{
			PlayerPrefs.SetInt("max_level",9);
		}
		
		// Shows a cached interstitial if one is ready; otherwise requests one for a later check.
		if (Chartboost.hasInterstitial(location)){
			Chartboost.showInterstitial(location);
		}
		else {
			Chartboost.cacheInterstitial (location);
		}
		Application.LoadLevel ("Level_Screen");
	}
	
}
