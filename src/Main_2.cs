/*
 * Runs a point-and-click level in which the static index Gameplay_2.current picks which layer
 * object SetSprite shows. Other scripts set that index and then call SetSprite. Entering some
 * views spawns a pickup object, guarded by *_instantiated flags so each spawns at most once.
 * Entering other views destroys a pickup once it has been used. Circle_Hover highlights one of
 * five slot circles and sets a *_selected flag from the slot's child name, and other handlers read
 * these flags to gate moves. Update checks the five digit boxes of view 23 and returns to view 18
 * when they read 11285. Entering view 21 records the clear, saves progress and loads the level
 * screen.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;

public class Main_2 : MonoBehaviour
{

	public GameObject Layer1;
	public GameObject Layer2;
	public GameObject Layer3;
	public GameObject Layer4;
	public GameObject Layer5;
	public GameObject Layer6;
	public GameObject Layer7;
	public GameObject Layer8;
	public GameObject Layer9;
	public GameObject Layer10;
	public GameObject Layer11;
	public GameObject Layer12;
	public GameObject Layer13;
	public GameObject Layer14;
	public GameObject Layer15;
	public GameObject Layer16;
	public GameObject Layer17;
	public GameObject Layer18;
	public GameObject Layer19;
	public GameObject Layer21;
	public GameObject Layer22;

	public GameObject Layer16_1;

	public GameObject Stick;
	public GameObject Candle;
	public GameObject lighted;
	public GameObject key;
	public GameObject torn;
	public GameObject Gold;
	public GameObject Box;

	private GameObject Stick_1;
	private GameObject Candle_1;
	private GameObject lighted_1;
	private GameObject key_1;
	private GameObject torn_1;
	private GameObject Gold_1;


	/// <summary>
	/// Holds the five digit boxes spawned in view 23. Update reads index 0 as the most significant
	/// digit.
	/// </summary>
	private GameObject[] box_array = new GameObject[5];

	public GameObject[] circle_array;
	/// <summary>
	/// Built in Assignment. Disable_All_Sprite hides only these entries, so a layer left out of
	/// this array would stay visible when the view changes.
	/// </summary>
	private GameObject[] Layer_array;
	private Sprite Circle_sprite;
	private Sprite Circle_active;


	/// <summary>
	/// Set by Circle_Sorting to the index of the first circle slot that has no child.
	/// </summary>
	private int min;
	/// <summary>
	/// These flags stay true after the spawned object is destroyed. That keeps each pickup to one
	/// spawn per scene and lets the click handlers choose later views.
	/// </summary>
	public bool candle_instantiated;
	public bool stick_instantiated;
	public bool lighted_instantiated;
	public bool key_instantiated;
	public bool torn_instantiated;
	public bool gold_instantiated;

	/// <summary>
	/// Set only in Circle_Hover, from the name of the child in the highlighted slot.
	/// </summary>
	public bool candle_selected;
	public bool lighted_selected;
	public bool stick_selected;
	public bool key_selected;
	public bool torn_selected;
	public bool gold_selected;
	/// <summary>
	/// Set when the lit candle is destroyed on entering view 9. From then on, SetSprite enables
	/// Layer1's child "1", and the candle and door handlers take their other branch.
	/// </summary>
	public bool change_sprite_layer1;
	/// <summary>
	/// Set on entering view 16. Until then, Update skips the box check.
	/// </summary>
	public bool number_got;

	/// <summary>
	/// Number compares Time.time against this value and ignores view-17 clicks within 0.7 s of it.
	/// </summary>
	public static float start_time;
	CBLocation location = CBLocation.LevelComplete;

	/// <summary>
	/// Assignment must run first, because Disable_All_Sprite loops over Layer_array, which
	/// Assignment creates. Resetting current to 0 makes the level open on Layer1.
	/// </summary>
	void Start ()
	{
		Assignment ();
		Circle_sprite = Resources.Load<Sprite> ("Circle");
		Circle_active = Resources.Load<Sprite> ("Circle_active");
		Disable_All_Sprite ();
		Gameplay_2.current = 0;
	
		Layer1.SetActive (true);
		GameObject.Find ("Sound_bg").GetComponent<AudioSource> ().mute = false;
	}


	/// <summary>
	/// Spawn position of the lit candle. It keeps its last value, so outside views 1, 2 and 4 the
	/// lit candle appears at the previous position, or at the origin if none was set.
	/// </summary>
	Vector3 cd;
	/// <summary>
	/// Seconds accumulated since the scene started. Level_clear sends this value as the level time.
	/// </summary>
	float levelTime;
	
	void Update ()
	{
		try {
			levelTime += Time.deltaTime;
			// Builds a five-digit number from the box sprite names, with box i worth digit ×
			// 10^(4−i). For example, boxes showing 1, 1, 2, 8, 5 give 10000 + 1000 + 200 + 80 + 5
			// = 11285. A null box adds 0. A sprite name that is not an integer makes int.Parse
			// throw, and the catch below reports it.
			if (number_got && Gameplay_2.current == 23) {
				int num = 0;
				int sum = 0;
				for (int i = 0; i<5; i++) {
					if (box_array [i] != null) {
						num = int.Parse (box_array [i].GetComponent<SpriteRenderer> ().sprite.name);
						num *= (int)Mathf.Pow (10, 4 - i);
						sum += num;
					}
				}
				if (sum == 11285) {
					StartCoroutine (box ());
				}
			}
		} catch (System.Exception e) {
			ExceptionReport.ShowAlert (e.ToString (), e.Message.ToString ());
		}
	}

	/// <summary>
	/// Hides every layer and then shows the one for Gameplay_2.current, spawning or destroying
	/// pickups on entry. Callers must set current before calling this.
	/// </summary>
	public	void SetSprite ()
	{
		try {
			Disable_All_Sprite ();
			// The child shows only while Layer1 itself is active, which happens in views 0, 3 and
			// 7.
			if (change_sprite_layer1) {
				Layer1.transform.FindChild ("1").gameObject.SetActive (true);
			}
			if (Gameplay_2.current == 0) {
				Layer1.SetActive (true);
			} else if (Gameplay_2.current == 1) {
				Layer2.SetActive (true);
			} else if (Gameplay_2.current == 2) {
				Layer3.SetActive (true);
				if (!stick_instantiated && Stick_1 == null) {
					Stick_1 = Instantiate (Stick, new Vector3 (-2.25f, -0.7f, 0f), Quaternion.identity) as GameObject;
					Stick_1.AddComponent<SelectObjects> ();
					Stick_1.GetComponent<SelectObjects> ().SelectAnimation ();
					stick_instantiated = true;
	
				}
			} else if (Gameplay_2.current == 3) {
				// Views 0, 3 and 7 all show Layer1, and the bed and shelf handlers treat these
				// three views alike.
				Layer1.SetActive (true);
			} else if (Gameplay_2.current == 4) {
				Layer4.SetActive (true);
			} else if (Gameplay_2.current == 5) {
				Layer5.SetActive (true);
			} else if (Gameplay_2.current == 6) {
				Layer6.SetActive (true);
				if (!candle_instantiated && Candle_1 == null) {
					Candle_1 = Instantiate (Candle, new Vector3 (0.36f, -1.93f, 0f), Quaternion.identity) as GameObject;
					Candle_1.AddComponent<SelectObjects> ();
					Candle_1.GetComponent<SelectObjects> ().SelectAnimation ();
					candle_instantiated = true;
	
				}
			} else if (Gameplay_2.current == 7) {
				Layer1.SetActive (true);
			} else if (Gameplay_2.current == 8) {
				Layer7.SetActive (true);
			} else if (Gameplay_2.current == 9) {
				Layer8.SetActive (true);
				// Entering view 9 while the lit candle exists uses it up and switches Layer1 to
				// its changed child.
				if (lighted_1 != null) {
					Destroy (lighted_1);
					change_sprite_layer1 = true;
				}
			} else if (Gameplay_2.current == 10) {
				Layer9.SetActive (true);
			} else if (Gameplay_2.current == 11) {
				Layer10.SetActive (true);
				// Entering view 11 uses up the stick.
				if (Stick_1 != null) {
					Destroy (Stick_1);
				}
			} else if (Gameplay_2.current == 12) {
				Layer11.SetActive (true);
				if (!key_instantiated) {
					key_1 = Instantiate (key, new Vector3 (0.3f, 2.44f, 0f), Quaternion.identity) as GameObject;
					key_1.AddComponent<SelectObjects> ();
					key_1.GetComponent<SelectObjects> ().SelectAnimation ();
					key_instantiated = true;
	
				}
			} else if (Gameplay_2.current == 13) {
				Layer12.SetActive (true);
			} else if (Gameplay_2.current == 14) {
				Layer13.SetActive (true);
				if (key_1 != null) {
					Destroy (key_1);
				}
			} else if (Gameplay_2.current == 15) {
				Layer14.SetActive (true);
				if (!torn_instantiated) {
					torn_1 = Instantiate (torn, new Vector3 (0.7f, -1f, 0f), Quaternion.identity) as GameObject;
					torn_1.AddComponent<SelectObjects> ();
					torn_1.GetComponent<SelectObjects> ().SelectAnimation ();
					torn_instantiated = true;
				}
			} else if (Gameplay_2.current == 16) {
				Layer15.SetActive (true);
				if (torn_1 != null) {
					Destroy (torn_1);
				}
				// Arms the code check in Update, and makes the candle handler go to view 16
				// instead of 9.
				number_got = true;
			} else if (Gameplay_2.current == 17) {
				Layer16.SetActive (true);
			} else if (Gameplay_2.current == 18) {
				Layer17.SetActive (true);
	
			} else if (Gameplay_2.current == 19) {
				Layer18.SetActive (true);
				if (!gold_instantiated) {
					Gold_1 = Instantiate (Gold, new Vector3 (0.75f, -2.27f, 0f), Quaternion.identity) as GameObject;
					Gold_1.AddComponent<SelectObjects> ();
					Gold_1.GetComponent<SelectObjects> ().SelectAnimation ();
					gold_instantiated = true;	
				}
			} else if (Gameplay_2.current == 20) {
				Layer19.SetActive (true);
			} else if (Gameplay_2.current == 21) {
				Layer21.SetActive (true);
				if (Gold_1 != null) {
					Destroy (Gold_1);
				}
				// Ends the level, because Level_clear loads another scene after 2 seconds.
				StartCoroutine (Level_clear ());
			} else if (Gameplay_2.current == 22) {
				Layer22.SetActive (true);
			} else if (Gameplay_2.current == 23) {
				Layer16_1.SetActive (true);
				// Boxes are placed at x = i × 1.5 − 2.5, that is −2.5, −1, 0.5, 2 and 3.5. Only
				// empty slots are filled, so on a revisit the digits already entered are kept, and
				// boxes removed by destroy_box are created again.
				for (int i = 0; i < 5; i++) {
					if (box_array [i] == null) {
						box_array [i] = Instantiate (Box, new Vector3 (i * 1.5f - 2.5f, -1f, 0f), Quaternion.identity) as GameObject;
					}
				}
			}
		} catch (System.Exception e) {
			ExceptionReport.ShowAlert (e.ToString (), e.Message.ToString ());
		}
	}

	/// <summary>
	/// Leaves min unchanged when every slot has a child. Null entries are skipped.
	/// </summary>
	void Circle_Sorting ()
	{
		for (int i = 0; i < circle_array.Length; i++) {
			if (circle_array [i] != null && circle_array [i].transform.childCount == 0) {
				
				min = i;
				break;
			}
		}
	}

	/// <summary>
	/// count is the 1-based slot number as text, so "3" selects circle_array[2]. Every sprite and
	/// flag is reset first, so at most one slot appears active. If the chosen slot has no child,
	/// GetChild(0) throws and the catch reports it.
	/// </summary>
	public void	Circle_Hover (string count, bool enable)
	{
		try {
			for (int i=0; i<circle_array.Length; i++) {
				circle_array [i].GetComponent<SpriteRenderer> ().sprite = Circle_sprite;
				candle_selected = false;
				lighted_selected = false;
				stick_selected = false;
				key_selected = false;
				torn_selected = false;
				gold_selected = false;
			}
			if (enable) {
				circle_array [int.Parse (count) - 1].GetComponent<SpriteRenderer> ().sprite = Circle_active;
				if (circle_array [int.Parse (count) - 1].transform.GetChild (0).name.Contains ("candle")) {
					candle_selected = true;
				}
				if (circle_array [int.Parse (count) - 1].transform.GetChild (0).name.Contains ("lighted")) {
					lighted_selected = true;
				}
				if (circle_array [int.Parse (count) - 1].transform.GetChild (0).name.Contains ("stick")) {
					stick_selected = true;
				}
				if (circle_array [int.Parse (count) - 1].transform.GetChild (0).name.Contains ("key")) {
					key_selected = true;
				}
				if (circle_array [int.Parse (count) - 1].transform.GetChild (0).name.Contains ("torn")) {
					torn_selected = true;
				}
				if (circle_array [int.Parse (count) - 1].transform.GetChild (0).name.Contains ("gold")) {
					gold_selected = true;
				}
			}
		} catch (System.Exception e) {
			ExceptionReport.ShowAlert (e.ToString (), e.Message.ToString ());
		}
	}

	/// <summary>
	/// Called from Lamppost. Destroys the held candle and spawns the lit one on a later frame.
	/// </summary>
	public void	lighted_candle ()
	{
		if (Candle_1 != null) {
			Destroy (Candle_1);
		}
		StartCoroutine (lighted_candle_ie());
	}

	private IEnumerator	lighted_candle_ie ()
	{
		// Waiting a frame lets the Destroy above complete before lighted_1 is created.
		yield return 0;
		if (!lighted_instantiated && lighted_1 == null) {
			if (Gameplay_2.current == 4) {
				cd = new Vector3 (1.3f, 1.5f, 0f);
			} else if (Gameplay_2.current == 1 || Gameplay_2.current == 2) {
				cd = new Vector3 (3.7f, 1f, 0f);
			}
			
			lighted_1 = Instantiate (lighted, cd, Quaternion.identity) as GameObject;
			lighted_1.AddComponent<SelectObjects> ();
			lighted_1.GetComponent<SelectObjects> ().SelectAnimation ();
			lighted_instantiated = true;	
		}
	}


	/// <summary>
	/// Skips null entries, so a layer left unassigned in the inspector does not throw here.
	/// </summary>
	void Disable_All_Sprite ()
	{
		for (int i = 0; i < Layer_array.Length; i++) {
			if (Layer_array [i] != null) {
				Layer_array [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// Finds the circle slots by their scene names. There is no Layer20, so index 19 holds Layer21
	/// and index 21 holds Layer16_1.
	/// </summary>
	void Assignment ()
	{
		circle_array = new GameObject[5];
		circle_array [0] = GameObject.Find ("Circle1");
		circle_array [1] = GameObject.Find ("Circle2");
		circle_array [2] = GameObject.Find ("Circle3");
		circle_array [3] = GameObject.Find ("Circle4");
		circle_array [4] = GameObject.Find ("Circle5");
		Layer_array = new GameObject[22];
		Layer_array [0] = Layer1;
		Layer_array [1] = Layer2;
		Layer_array [2] = Layer3;
		Layer_array [3] = Layer4;
		Layer_array [4] = Layer5;
		Layer_array [5] = Layer6;
		Layer_array [6] = Layer7;
		Layer_array [7] = Layer8;
		Layer_array [8] = Layer9;
		Layer_array [9] = Layer10;
		Layer_array [10] = Layer11;
		Layer_array [11] = Layer12;
		Layer_array [12] = Layer13;
		Layer_array [13] = Layer14;
		Layer_array [14] = Layer15;
		Layer_array [15] = Layer16;
		Layer_array [16] = Layer17;
		Layer_array [17] = Layer18;
		Layer_array [18] = Layer19;
		Layer_array [19] = Layer21;
		Layer_array [20] = Layer22;
		Layer_array [21] = Layer16_1;
	}

	/// <summary>
	/// Removes all five boxes. SetSprite creates them again the next time view 23 is entered.
	/// </summary>
	public void destroy_box ()
	{
		for (int i = 0; i < 5; i++) {
			Destroy (box_array [i]);
		}
	}

	/// <summary>
	/// After one frame, goes back to view 18, clears the boxes and redraws.
	/// </summary>
	private IEnumerator box ()
	{

		
		yield return 0;
		Gameplay_2.current = 18;
		destroy_box ();
		SetSprite ();

	}

	/// <summary>
	/// Sends the time and clear events, waits 2 seconds, then marks level 3 as current and saves it
	/// before leaving for Level_Screen.
	/// </summary>
	private IEnumerator          Level_clear ()
	{
		GA.API.Design.NewEvent ("Level_2_Time", levelTime);
		GA.API.Design.NewEvent ("Level_2_Clear");
		Debug.Log ("Check Level 2 clear");
		yield return new WaitForSeconds (2f);
		Home.level_clear = true;
		Home.curr_level = 3;
		PlayerPrefs.SetInt ("curr_level", 3);
		Debug.Log (PlayerPrefs.GetInt ("curr_level") + "level2");
		// max_level rises only when it is exactly 2, so a player who has already reached a higher
		// level keeps that progress.
		if (PlayerPrefs.GetInt ("max_level") == 2) {

			PlayerPrefs.SetInt ("max_level", 3);
			
		}
		// Shows an interstitial if one is cached. Otherwise it caches one for later and does not
		// wait for it.
		if (Chartboost.hasInterstitial (location)) {
			Chartboost.showInterstitial (location);
		} else {
			Chartboost.cacheInterstitial (location);

		}
		Application.LoadLevel ("Level_Screen");
	}
}
