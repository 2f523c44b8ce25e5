/*
 * Handles the back control of level 3: Escape or a click on this object calls Go_Back, which maps
 * the shared Main_3.current scene index to the scene to return to, then has the camera's Main_3
 * redraw the layers and the back button. Hovering swaps the first child's sprite between a loaded
 * hover sprite and the one cached at start.
 */
using System;
using UnityEngine;

public class Back_Level3 : MonoBehaviour
{
	/// <summary>
	/// Go_Back does nothing while this is false; Start sets it true.
	/// </summary>
	public bool backEnabled;
	public 	int 			lastBucketScene;

	private Sprite Back_ray_hover;
	private Sprite back_ray;

	// Use this for initialization
	void Start () {

		backEnabled = true;
	
		// Caches the child's starting sprite so OnMouseExit can restore it after a hover.
		back_ray = gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
		Back_ray_hover = Resources.Load<Sprite>("Back_ray_hover");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Go_Back();
		}
	}

	void OnMouseUpAsButton() {
		Go_Back();
	}

	void Go_Back() {

		try
		{
		if(backEnabled) {
		// Most close-up scenes return to scene 0 until fireExtinguished is set, and to scene 20
		// after that; for example current 3 goes to 2 while bookClueGot is false, otherwise to 0
		// or 20.
		switch(Main_3.current) {

		case 1:
		case 2:
		case 5:
		case 8:
		case 14:
		case 16:
		case 18:
			if(!Camera.main.GetComponent<Main_3>().fireExtinguished) {
				Main_3.current = 0;
			}
			else {
				Main_3.current = 20;
			}
			break;
		case 3:
			if(!Camera.main.GetComponent<Main_3>().bookClueGot) {
				Main_3.current=2;
			}
			else {
				if(!Camera.main.GetComponent<Main_3>().fireExtinguished) {
					Main_3.current = 0;
				}
				else {
					Main_3.current = 20;
				}
			}
			break;
		case 4:
			Main_3.current = 3;
			break;
		case 6:
			Main_3.current = 5;
			break;
		case 7:
			Main_3.current = 6;
			break;
		case 9:
			if(!Camera.main.GetComponent<Main_3>().fireExtinguished) {
				Main_3.current = 0;
			}
			else {
				Main_3.current = 20;
			}
			break;
		case 10:
			if(!Camera.main.GetComponent<Main_3>().fireExtinguished) {
				Main_3.current = 0;
			}
			else {
				Main_3.current = 20;
			}
			break;
		case 11:
			if(!Camera.main.GetComponent<Main_3>().fireExtinguished) {
				Main_3.current = 0;
			}
			else {
				Main_3.current = 20;
			}
			break;
		case 12:
			Main_3.current = lastBucketScene;
			break;
		case 13:
				if(!Camera.main.GetComponent<Main_3>().fireExtinguished) {
				}
				else {
					Main_3.current = 20;
				}
			break;
		case 24:
			// Removes the code boxes and clears CodeVerification.zoom before returning to scene
			// 15.
			Camera.main.GetComponent<Main_3>().DestroyAllBox();
			Main_3.current = 15;
			break;
		case 15:
				Main_3.current = 20;
			break;
		case 17:
			if(!Camera.main.GetComponent<Main_3>().fireExtinguished) {
				Main_3.current = 0;
			}
			else {
				Main_3.current = 20;
			}
			break;
		case 19:
			if(!Camera.main.GetComponent<Main_3>().fireExtinguished) {
				Main_3.current = 0;
			}
			else {
				Main_3.current = 20;
			}
			break;
		case 20:
			break;
		case 21:
				Debug.Log("got it");
				if(!Camera.main.GetComponent<Main_3>().fireExtinguished) {
					Main_3.current = 0;
				}
				else {
					Main_3.current = 20;
				}
			break;
		case 22:
			if(!Camera.main.GetComponent<Main_3>().fireExtinguished) {
				Main_3.current = 0;
			}
			else {
				Main_3.current = 20;
			}
			break;
		case 23:
			break;
		}

		// Runs even when no case changes current, so the layers and back button are redrawn on
		// every enabled back action.
		Camera.main.GetComponent<Main_3>().SetSprite();
		Camera.main.GetComponent<Main_3>().EnableDisable();
		}
		}catch(Exception e) {
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString() );
		}
	}

	void OnMouseOver() {
		gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Back_ray_hover;
	}

	void OnMouseExit() {
		gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = back_ray;
	}

}
