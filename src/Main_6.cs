/*
 * Runs one puzzle room as a set of screens: the static current picks which of seventeen Layer
 * objects SetSprite shows, and click delegates wired in delegate_management change current and set
 * progress flags. Start must run Assignment before SetSprite and delegate_management, since both
 * index Layer_array. Opening Layer15 spawns five number boxes. Each frame, Update reads their
 * sprite names, and when they spell 1,4,5,8,9 with all five progress flags set, destroy_box moves
 * to screen 16. SetSprite on screen 16 starts Level_clear, which records the result and loads the
 * level screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChartboostSDK;

public class Main_6 : MonoBehaviour {

	public GameObject Barrel1, Barrel2, Sack, Cupboard, Box, Chest, Window;
	public GameObject Number_box;
	public GameObject Skull_bg;
	GameObject Key;
	public GameObject[] circle_array;

	GameObject[] Layer_array, number_array;

	/// <summary>
	/// Progress flags set by the click handlers; Update needs number_1_seen, number_2_seen,
	/// chest_opened, box_moved and vessel_turned before it accepts the code.
	/// </summary>
	bool number_1_seen, number_2_seen, box_moved, vessel_turned, sack_open, key_instantiated, key_selected, chest_opened, idol_taken;

	/// <summary>
	/// Static, so it is reachable without an instance; it indexes Layer_array, so valid values run
	/// from 0 to 16.
	/// </summary>
	public static int current;

	Sprite Circle_active, Circle_sprite;

	public Sprite Layer18, Layer19;

	float levelTime;
	
	CBLocation location = CBLocation.LevelComplete;

	// Use this for initialization
	void Start () {
		current = 0;
		Circle_sprite = Resources.Load<Sprite>("Circle");
		Circle_active = Resources.Load<Sprite>("Circle_active");
		Assignment();
		SetSprite();
		delegate_management();

		GameObject.Find("Sound_bg").GetComponent<AudioSource>().mute = false;
	}

	void Update() {
		try{		
		levelTime+=Time.deltaTime;
		// check entered code
		if (current == 15) {
			// Each sprite name must parse as an integer; a non-numeric name throws and is reported
			// by the catch below.
			int[] codes = new int[5];
			for (int i = 0; i < number_array.Length; i++) {
				codes[i] = int.Parse(number_array[i].transform.GetComponent<SpriteRenderer>().sprite.name);
			}
			//1,4,5,8,9
			if (codes[0]==1 && codes[1]==4 && codes[2]==5 && codes[3]==8 && codes[4]==9 && 
			    number_1_seen && number_2_seen && chest_opened && box_moved && vessel_turned) {
				// destroy_box sets current to 16 before yielding, so this check fails on the next
				// frame and the coroutine starts only once.
				StartCoroutine(destroy_box());
				}
			}
		}catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}

	// Following Function is responsible for all sprite change
	public void SetSprite() {
		try{
		Disable_All_Sprite();
		// The index equals current, so current 0 shows Layer1 and current 15 shows Layer16.
		Layer_array[current].SetActive(true);
		if (current == 0) {
			// Returning to the main screen discards any number boxes spawned for the code screen.
			for (int i = 0; i < number_array.Length; i++) {
				if (number_array[i]!=null) {
					Destroy(number_array[i]);
				}
			}
		}
		if (current == 16) {
			StartCoroutine(Level_clear());
		}
		}catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}
 
  	void Disable_All_Sprite()
    {
	    for(int i=0; i<Layer_array.Length;i++)
	    {
	      if (Layer_array[i]!=null)
	      {
	        Layer_array[i].SetActive(false);
	      }
	    }
	}

	void Assignment()
	{
		try{
		circle_array = new GameObject[5];
		circle_array[0] = GameObject.Find("Circle1");
		circle_array[1] = GameObject.Find("Circle2");
		circle_array[2] = GameObject.Find("Circle3");
		circle_array[3] = GameObject.Find("Circle4");
		circle_array[4] = GameObject.Find("Circle5");
		
		// Slot i holds Layer(i+1); Find returns null for a missing object, and Disable_All_Sprite
		// skips nulls.
		Layer_array = new GameObject[17];
		for (int i = 0; i < Layer_array.Length; i++) {
			Layer_array[i] = GameObject.Find("Layer"+(i+1));
		}
		
		number_array = new GameObject[5];
		Key = GameObject.Find("Key");
		}catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}

	//Enable and disable circle
	public void Circle_Hover(string index, bool enable) {
		try{
		// Only the first circle is reset before highlighting; an index of "1" maps to
		// circle_array[0].
		circle_array[0].GetComponent<SpriteRenderer>().sprite = Circle_sprite;
		key_selected = false;
		if (enable) {
			circle_array[int.Parse(index)-1].GetComponent<SpriteRenderer>().sprite = Circle_active;
			key_selected = true;
		}
		}catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}

	void delegate_management() {
		try{
		// click event for main screen
		Barrel1.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {current = 1; SetSprite();};
		Barrel2.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {current = 5; SetSprite();};
		Sack.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {
			// Later sack states win: once the key has appeared the sack opens screen 11, once it
			// is open screen 10, otherwise screen 9.
			if (key_instantiated) {current = 11;} else if (sack_open) {current = 10;} else {current = 9;}
			SetSprite();
		};
		Cupboard.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {
			if (vessel_turned) {current = 8;} else {current = 7;}
			SetSprite();
		};
		Box.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {
			if (box_moved) {current = 4;} else {current = 3;}
			SetSprite();
		};
		Chest.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {
			if (chest_opened) {current = 13;} else {current = 12;}
			SetSprite();
		};
		Window.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {current = 14; SetSprite();};

		// click event for second layer
		Layer_array[1].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {
			current = 2; number_1_seen = true;
			SetSprite();
		};
		Layer_array[5].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {
			current = 6; number_2_seen = true;
			SetSprite();
		};
		Layer_array[3].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {
			current = 4; box_moved = true;
			SetSprite();
		};
		Layer_array[7].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {
			current = 8; vessel_turned = true;
			SetSprite();
		};
		Layer_array[9].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {
			current = 10; sack_open = true;
			// Replaces the main screen's sprite with Layer18 once the sack has been opened.
			Layer_array[0].GetComponent<SpriteRenderer>().sprite = Layer18;
			SetSprite();
		};
		Layer_array[10].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {
			current = 11; 
			key_instantiated = true;
			Key.GetComponent<SpriteRenderer>().enabled = true;
			Key.AddComponent<SelectObjects>();
			Key.GetComponent<SelectObjects>().SelectAnimation();
			SetSprite();
		};
		Layer_array[12].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {
			// The chest opens only while a circle is highlighted; otherwise SetSprite just redraws
			// screen 12.
			if (key_selected) {
				current = 13; 
				chest_opened = true;
				Destroy(Key);
				if (PlayerPrefs.GetInt("skull2") == 1) {
					Layer_array[13].GetComponent<SpriteRenderer>().sprite = Layer19;
				}
				circle_array[0].GetComponent<SpriteRenderer>().sprite = Circle_sprite;
			}
			SetSprite();
		};
		Layer_array[13].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {
			// The idol can be collected only once across sessions, because the skull2 preference
			// persists.
			if (!idol_taken && PlayerPrefs.GetInt("skull2") != 1) {
				idol_taken = true; 
				PlayerPrefs.SetInt("skull2",1);
				Skull_bg.GetComponent<Skull_Script>().Skull_effect();
				Layer_array[13].GetComponent<SpriteRenderer>().sprite = Layer19;
			}
		};
		Layer_array[14].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += () => {
			current = 15;
			for (int i = 0; i < number_array.Length; i++) {
				// Boxes are spaced 1.97 apart starting at x = -3.86, so the fifth box sits at
				// 4.02.
				number_array[i] = Instantiate(Number_box, new Vector3(-3.86f + i*1.97f, -0.50f,0),Quaternion.identity) as GameObject;
			}
			SetSprite();
		};
		}catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}

	IEnumerator destroy_box() {
		current = 16;
		yield return new WaitForSeconds(0.05f);
		for (int i = 0; i < number_array.Length; i++) {
			Destroy(number_array[i]);
		}
		SetSprite();
	}

	IEnumerator Level_clear(){
		GA.API.Design.NewEvent("Level_6_Time",levelTime);
		GA.API.Design.NewEvent("Level_6_Clear");
		Debug.Log("Check Level 6 clear");
		// Two-second pause before saving progress and leaving the scene.
		yield return new WaitForSeconds(2f);
		PlayerPrefs.SetInt("curr_level",7);
		Home.level_clear = true;
		Home.curr_level = 7;
		// max_level advances only when it is exactly 6, so a higher stored value is kept.
		if (PlayerPrefs.GetInt("max_level") == 6) {
			PlayerPrefs.SetInt("max_level",7);
		}
		
		//Chartboost
		if (Chartboost.hasInterstitial(location))
		{
			// Shows a cached interstitial if one is ready; otherwise requests one for later.
			Chartboost.showInterstitial(location);
		}
		else
		{
			Chartboost.cacheInterstitial(location);
		}
		
		Application.LoadLevel("Level_Screen");
	}
}
