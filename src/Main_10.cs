/*
 * Runs the level-10 ending as a chain of timed phases in Update, each timed from start_time.
 * Clicking the object named group, once the first-person camera is past z 22, swaps to the top
 * camera. The top camera then glides from the click pose to its top pose. After three seconds the
 * inventory slides in. Clicking its Circle1 slot places the skull, moves the camera and saves
 * progress. The doors then open, the interface fades and the floor darkens. After four more
 * seconds analytics events are sent, an interstitial ad is shown or cached, and Photo_Story_End is
 * loaded.
 */
using UnityEngine;
using System.Collections;

public class Main_10 : MonoBehaviour {
	/// <summary>
	/// start_time marks when the current phase began. Most lerps use Time.time - start_time - 0.5,
	/// so for the first half second the fraction is negative and Lerp holds the start value.
	/// </summary>
	private float start_time, tr, cd;
	public GameObject top_camera, fps_camera, mobile, Inventory, wall1, wall2, Skull, particle, plane, OutWall1, OutWall2;
	private GameObject Sound, Pause, Smoke;
	
	private bool once , First_click, skull_placed , inventory_come, door_unlocked ;

	Vector3 top_pos, click_pos;
	Vector3 top_rotation, click_rotation;
    Color start_color;

    float levelTime;

    ChartboostSDK.CBLocation location = ChartboostSDK.CBLocation.LevelComplete;

	void Start(){
		try{
			StartCoroutine(remove_GUI_contents());
			top_pos = top_camera.transform.position;
			top_rotation = top_camera.transform.eulerAngles;
			click_rotation = new Vector3(170f ,170f , 0f);

	        // Clicking inventory slot Circle1 shows the placed skull, removes the object named
	        // skull, and moves from the inventory phase to the skull phase with a fresh
	        // start_time.
	        Inventory.transform.FindChild("Circle1").GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate
	        {
	            Debug.Log("SDfdsdsfs");
	            Skull.SetActive(true);
	            Destroy(GameObject.Find("skull"));
	            skull_placed = true;
	            inventory_come = false;
	            start_time = Time.time;
	        };

	        start_color = plane.renderer.material.color;

	        this.Sound = GameObject.Find("Sound");
	        this.Pause = GameObject.Find("Pause");
	        this.Smoke = GameObject.Find("Smoke");

	        GameObject.Find("Sound_bg").GetComponent<AudioSource>().mute = false;
		}
		catch(System.Exception e){
			ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
		}
	}

	void Update(){
		try{
	        levelTime += Time.deltaTime;

	        Color Opacity = this.Smoke.renderer.material.color;
	        // Smoke alpha follows the first-person camera's depth: at z 22, (22 + 12) × 15 / 510 =
	        // 1, and at z -12 it is 0.
	        this.Smoke.renderer.material.color = new Color(Opacity.r, Opacity.g, Opacity.b, (fps_camera.transform.position.z + 12) * 15f / 510f);

			if(!once){
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				// Only a held left button and a hit within 10 units count, and the click triggers
				// the sequence only from beyond z 22.
				if (Input.GetMouseButton(0) && Physics.Raycast(ray, out hit, 10f)){
					Debug.Log(hit.collider.gameObject.name);

					if(hit.collider.gameObject.name == "group"){
						if(fps_camera.transform.position.z > 22f){
							start_time = Time.time;
							once = true;
							mobile.SetActive(false);
							click_pos = GameObject.Find("First Person Camera").transform.position;
							click_rotation = GameObject.Find("First Person Camera").transform.eulerAngles;
							Debug.Log(click_rotation);
							fps_camera.SetActive(false);
							top_camera.SetActive(true);
							First_click = true;
							
						}
					}
				}
			}
			// The else-if order means only one phase runs per frame; each phase clears its own
			// flag, sets the next one and resets start_time.
			if(once){
				if(inventory_come){
					
					Inventory.SetActive(true);
					// The inventory drops from y 2 to y 0 over one second after a half-second
					// delay.
					Inventory.transform.position = Vector3.Lerp(new Vector3(1000f, 2f, 0f),new Vector3(1000f, 00f, 0f) ,Time.time - start_time - 0.5f);
				}
				else if(skull_placed){
					
					// Over two seconds the camera turns from looking straight down to level and
					// moves to (0, 1.76, 25) while the inventory rises back out of view.
					top_camera.transform.eulerAngles = Vector3.Lerp(new Vector3(90f, 0f , 0f) , Vector3.zero,(Time.time - start_time - 0.5f)/2 );
					top_camera.transform.position = Vector3.Lerp(top_pos, new Vector3(0f,1.76f,25f) , (Time.time - start_time - 0.5f)/2);
					
					Inventory.transform.position = Vector3.Lerp(Vector3.zero , new Vector3(0f,2f,0f) , Time.time - start_time - 0.5f);
					
					// After three seconds the level is saved as cleared in PlayerPrefs under
					// Level10, and the outer walls are hidden before the door phase starts.
					if(Time.time - start_time > 3f){
						PlayerPrefs.SetInt("Level10" , 1);
						door_unlocked = true;	
						start_time = Time.time;
						skull_placed =false;
						OutWall1.SetActive(false);
						OutWall2.SetActive(false);
					}
					
				}
				else if(door_unlocked){
					
					// The two walls slide from x ±5 to x ±10 over two seconds.
					wall1.transform.localPosition = Vector3.Lerp(new Vector3(-5f,0f,5f), new Vector3(-10f,0f,5f) ,(Time.time - start_time - 0.5f)/2);
					wall2.transform.localPosition = Vector3.Lerp(new Vector3(5f,0f,5f), new Vector3(10f,0f,5f) ,(Time.time - start_time - 0.5f)/2);

	                Sound.GetComponent<BoxCollider2D>().enabled = false;
	                Pause.GetComponent<BoxCollider2D>().enabled = false;
	                // Alpha is 1 - t/2 with no delay, so both buttons fade out within two seconds,
	                // their colliders already off.
	                Sound.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1 - (Time.time - start_time) / 2);
	                Pause.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1 - (Time.time - start_time) / 2);
					
					plane.renderer.material.color = Color.Lerp( start_color,new Color(0f,0f,0f,1f), (Time.time - start_time - 0.5f)/1.5f);
					// The camera moves 6 units forward over four seconds, while the plane fades to
					// black over 1.5 seconds.
					top_camera.transform.position = Vector3.Lerp(new Vector3(0f,1.76f,25f) , new Vector3(0f,1.76f,31f) , (Time.time - start_time - 0.5f)/4);
					
					
					// Clearing door_unlocked first makes this block run once; levelTime is the
					// whole time spent in the scene.
					if(Time.time - start_time > 4f){
						door_unlocked = false;
	                    GA.API.Design.NewEvent("Level_10_Time", levelTime);
	                    GA.API.Design.NewEvent("Level_10_Clear");
	                    Debug.Log("Check Level 10 clear");
	                    // An interstitial is shown if one is cached for LevelComplete; otherwise
	                    // one is requested for a later call.
	                    if (ChartboostSDK.Chartboost.hasInterstitial(location))
	                    {
	                        ChartboostSDK.Chartboost.showInterstitial(location);
	                    }
	                    else
	                    {
	                        ChartboostSDK.Chartboost.cacheInterstitial(location);
	                    }
						Application.LoadLevel("Photo_Story_End");
					}
				}
				else if(First_click){
					// The int cast truncates toward zero, so every value between -0.01 and 0 sets
					// a start speed of 0.
					particle.GetComponent<ParticleSystem>().startSpeed = (int)Mathf.Lerp(-0.01f, 0f,(Time.time - start_time));
					particle.transform.GetChild(0).gameObject.SetActive(false);
					
					top_camera.transform.position = Vector3.Lerp(click_pos , top_pos , (Time.time - start_time - 0.5f)/2);
					
					// Euler angles wrap at 360, so when the click pose has x or y above 90, the
					// target becomes 450 or 360 rather than 90 or 0. For example, y 350 then lerps
					// up to 360 instead of sweeping down to 0.
					if(click_rotation.y > 90f || click_rotation.x > 90f){
						float temp_x = 90f , temp_y = 0f;
						if(click_rotation.x > 90f){temp_x = 450f;}
						
						if(click_rotation.y > 90f){temp_y = 360f;}
						top_rotation = new Vector3(temp_x, temp_y ,top_rotation.z);
						
						top_camera.transform.eulerAngles = Vector3.Lerp(click_rotation , top_rotation , (Time.time - start_time - 0.5f)/2);
					}
					else{
						top_camera.transform.eulerAngles = Vector3.Lerp(click_rotation , top_rotation , (Time.time - start_time - 0.5f)/2);
					}
					// After three seconds the inventory phase begins, and its handler waits for
					// the Circle1 click.
					if(Time.time - start_time > 3f){
						inventory_come = true;
						start_time = Time.time;
						First_click = false;
					}
				}
			}
		}
		catch(System.Exception e){
			ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
		}
	}



	/// <summary>
	/// Five seconds after Start, every GUIText and GUITexture directly under mobile is disabled.
	/// </summary>
	IEnumerator remove_GUI_contents(){
		yield return new WaitForSeconds(5f);
		foreach(Transform child in mobile.transform){
			if(child.GetComponent<GUIText>()!= null){
				child.GetComponent<GUIText>().enabled = false;
			}
			if(child.GetComponent<GUITexture>() != null){
				child.GetComponent<GUITexture>().enabled = false;
			}
		}
	}

}
