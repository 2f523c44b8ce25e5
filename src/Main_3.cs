/*
 * Controls level 3's scenes: the static current holds the index of the one layer in Layer_array
 * that is shown, and other scripts change it and then call SetSprite and EnableDisable to redraw.
 * The public flags hold puzzle progress read by the back control and the code lock, and
 * Circle_Hover turns a tapped inventory circle into one selection flag. Reaching scene 23 runs
 * Level_clear, which records the play time kept by Update, saves progress, offers an ad and loads
 * the level screen.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;
using System;

public class Main_3 : MonoBehaviour {
	
	private int min=0;
	public GameObject Layer1, Layer2, Layer3, Layer4, Layer5, Layer6, Layer7, Layer8, Layer9, Layer10,Layer11,
					  Layer12, Layer13, Layer14, Layer15, Layer16, Layer17, Layer18, Layer19, Layer20,
					  Layer21, Layer22, Layer23, Layer24, Layer25;
	/// <summary>
	/// Index i holds Layer(i+1), so current 0 shows Layer1 and current 23 shows Layer24.
	/// </summary>
	private GameObject[] Layer_array;

    public GameObject[] circle_array;
    public GameObject[] box_array_cam;
	private Sprite Circle_sprite, Circle_active;
	public static int current ;

	public bool shieldLifted;
	public bool fireExtinguished;
	public bool bookClueGot;
	public bool bucketWaterSelected;
	public bool bucketWaterGot;
	public bool bucketMade;
	public bool emptyBucketSelected;
	public bool keyEventCompleted;
	public bool keySelected;
	public bool keyTaken;
	public bool bucketTaken;
	public bool bucketSelected;
	public bool bucketHandleGot;

	public bool squareEnabled;
	public bool circleEnabled;
	public bool triangleEnabled;
	public bool potCompleted;
	public bool squareDone;
	public bool circleDone;
	public bool triangleDone;

	GameObject backBtn;
	private GameObject BucketWithWater;

	float levelTime = 0f;


	CBLocation location = CBLocation.LevelComplete;
	// Use this for initialization
	void Start () {

		try
		{
		shieldLifted = false;
			box_array_cam = new GameObject[5];
		fireExtinguished = false;
		bookClueGot = false;
		bucketWaterSelected = false;
		bucketWaterGot = false;
		bucketMade = false;
		emptyBucketSelected = false;
		keyEventCompleted = false;
		keySelected = false;
		keyTaken = false;
		bucketTaken = false;
		bucketSelected = false;
		bucketHandleGot = false;
		backBtn = GameObject.Find("Back");
		// Builds Layer_array before Disable_All_Sprite reads it; current is reset to 0 before that
		// call so the level opens on Layer1, and EnableDisable then hides the back button.
		Assignment();
		Circle_sprite = Resources.Load<Sprite>("Circle");
		Circle_active = Resources.Load<Sprite>("Circle_active");
		 current = 0;
		Disable_All_Sprite();
		squareEnabled = false;
		circleEnabled = false;
		triangleEnabled = false;
		potCompleted = false;
		squareDone = false;
		circleDone = false;
		triangleDone = false;
		EnableDisable();

			GameObject.Find("Sound_bg").GetComponent<AudioSource>().mute = false;
		}
		catch(Exception e) {
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString() );
		}
	}

	void Update(){
		levelTime += Time.deltaTime;
	}

	void Assignment() {
		circle_array = new GameObject[5];
		circle_array[0] = GameObject.Find("Circle1");
		circle_array[1] = GameObject.Find("Circle2");
		circle_array[2] = GameObject.Find("Circle3");
		circle_array[3] = GameObject.Find("Circle4");
		circle_array[4] = GameObject.Find("Circle5");

		Layer_array = new GameObject[25] {Layer1,Layer2,Layer3,Layer4,Layer5,Layer6,Layer7,Layer8,Layer9,Layer10,Layer11,
										Layer12,Layer13,Layer14,Layer15,Layer16,Layer17,Layer18,Layer19,Layer20,
										Layer21,Layer22,Layer23,Layer24,Layer25};
	}

	//function for disabling all sprites form scene
	void Disable_All_Sprite() {

		try
		{
		for(int i=0;i<Layer_array.Length;i++)
		{
			if (Layer_array[i] != null)
			{
				Layer_array[i].SetActive(false);
			}
			// Every layer is switched off and only the one at current is switched back on.
			if(i==current) 
			{
				Layer_array[i].SetActive(true);
			}
	}
		}
		catch(Exception e) {
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString() );
		}
	}

	//setting sprite at current position
	public  void SetSprite() {
		Disable_All_Sprite();
		if(current == 23) {
			StartCoroutine(Level_clear());
		}
	}

    public void Circle_Hover(string name, bool enable)
    {
		try {
			// All circles go back to plain and every selection flag is cleared, so after the call
			// at most one flag is set.
			for(int i=0; i<circle_array.Length; i++) {
				circle_array[i].GetComponent<SpriteRenderer>().sprite = Circle_sprite;
			}
			Set_circle();
			if(enable) {
				// The name 3 selects circle_array[2]; the flag is chosen from the name of that
				// circle's first child, tested in this order.
				circle_array[int.Parse(name)-1].GetComponent<SpriteRenderer>().sprite = Circle_active;
				if(circle_array[int.Parse(name)-1].transform.GetChild(0).name.Contains("Shapes_Square")) {
					squareEnabled = true;
				}
				else if(circle_array[int.Parse(name)-1].transform.GetChild(0).name.Contains("Shapes_Circle")) {
					circleEnabled = true;
				}
				else if(circle_array[int.Parse(name)-1].transform.GetChild(0).name.Contains("Shapes_Triangle")) {
					triangleEnabled = true;
				}
				else if(circle_array[int.Parse(name)-1].transform.GetChild(0).name.Contains("BucketHandle")) {
					bucketSelected = true;
				}
				else if(circle_array[int.Parse(name)-1].transform.GetChild(0).name.Contains("Key")) {
					keySelected = true;
				}
				else if(circle_array[int.Parse(name)-1].transform.GetChild(0).name=="Bucket") {
					emptyBucketSelected = true;
				}
				else if(circle_array[int.Parse(name)-1].transform.GetChild(0).name=="BucketWithWater") {
					bucketWaterSelected = true;
				}
			}
		} catch(Exception e) {
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString() );
		}
	}

	void Set_circle() {
		squareEnabled = false;
		circleEnabled = false;
		keySelected = false;
		triangleEnabled = false;
		bucketSelected = false;
		emptyBucketSelected = false;
		bucketWaterSelected = false;
	}

	/// <summary>
	/// After 0.8 seconds it re-enables the back control and shows scene 10, redrawing the layers
	/// only, not the back button.
	/// </summary>
	public IEnumerator PotCompletedEvent()  {
		yield return new WaitForSeconds(0.8f);
		Debug.Log("pot complete event");

		GameObject.Find("Back").GetComponent<Back_Level3>().backEnabled = true;
		current = 10;
		Disable_All_Sprite();
	}
	public IEnumerator  GenerateBucket() {
		Debug.Log("bucket generated " + current);
		yield return 0;
		BucketWithWater = Resources.Load("Level3/BucketWithWater") as GameObject;
		GameObject tempBucket =  Instantiate(BucketWithWater) as GameObject;
		
		// This name matches the exact-name test in Circle_Hover that sets bucketWaterSelected.
		tempBucket.name = "BucketWithWater";
		tempBucket.transform.position = transform.position;

		
		tempBucket.GetComponent<SelectObjects>().SelectAnimation();
	}

	public void EnableDisable() {
		// Scenes 0, 13, 20 and 23 hide both the back button's renderer and its first child's; all
		// other scenes show them.
		if(current == 0 || current == 20 || current ==23 || current == 13) {
			backBtn.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			backBtn.transform.GetComponent<SpriteRenderer>().enabled = false;
		}
		else {
			backBtn.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			backBtn.transform.GetComponent<SpriteRenderer>().enabled = true;
		}
	}
	
	/// <summary>
	/// Destroys the boxes CodeVerification registered in box_array_cam and clears
	/// CodeVerification.zoom so a later press can set it again.
	/// </summary>
	public void DestroyAllBox() {
		for(int i = 0; i<box_array_cam.Length; i++) {
			Destroy(box_array_cam[i]);
		}
		CodeVerification.zoom = false;
	}
	
	IEnumerator Level_clear() {
		GA.API.Design.NewEvent("Level_3_Time",levelTime);//track time
		GA.API.Design.NewEvent("Level_3_Clear");//track completion
		Debug.Log("Check Level 3 clear");
		// Analytics events go out first; after a two second wait, progress is saved as level 4.
		yield return new WaitForSeconds(2);
		PlayerPrefs.SetInt("curr_level",4);
		Home.level_clear = true;
		Home.curr_level = 4;
		// max_level is raised only from 3, so a player already past level 4 keeps the higher
		// value.
		if(PlayerPrefs.GetInt("max_level")==3) {
			PlayerPrefs.SetInt("max_level",4);
		}
		// A cached interstitial is shown; otherwise one is cached for a later call, and the level
		// screen loads either way.
		if (Chartboost.hasInterstitial(location))
			Chartboost.showInterstitial(location);
		else
		{
			Chartboost.cacheInterstitial(location);
		}
		Application.LoadLevel("Level_Screen");

	}

}
