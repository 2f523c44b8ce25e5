using System;
using UnityEngine;
using System.Collections;

public class CodeVerification : MonoBehaviour {
	int digit;
	int codeToMatch;
	public 	int sum;
	private GameObject[] box_array=new GameObject[5];
	public	GameObject Box;
	public static bool zoom;
	bool open;

	// Use this for initialization
	void Awake () {
		zoom = false;
		codeToMatch = 53912;
	}

	/// <summary>
	/// Each enable spawns five new boxes and overwrites the references held in box_array and
	/// box_array_cam.
	/// </summary>
	void OnEnable() {
		open = false;
		GenerateCodes();
	}


	public void GenerateCodes() {
		try{
		for(int i=0; i<5; i++) {
			// The boxes sit 1.8 apart starting at x = -3.5: -3.5, -1.7, 0.1, 1.9, 3.7. Each starts
			// on the "0" sprite.
			box_array[i] = Instantiate(Box, new Vector3(i*1.8f-3.5f, 0, -1),Quaternion.identity) as GameObject;
			box_array[i].name = "box";
			box_array[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Level3/Numbers/0");
			Camera.main.GetComponent<Main_3>().box_array_cam[i] = box_array[i];
		}
		} catch(Exception e) {
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString() );
		}
	}

	void OnMouseDown() {
		if(!zoom) {
			zoom = true;
		}
	}

	// Update is called once per frame
	void Update () {
		try{
		if(Camera.main.GetComponent<Main_3>().fireExtinguished && !open) {
			digit=0;
			sum=0;
			for(int i=0; i<5; i++) {
				if(box_array[i]!=null) {
					// Sprite names must parse as integers. Box i is weighted 10^(4-i), so boxes
					// showing 5,3,9,1,2 sum to 53912.
					digit = int.Parse(box_array[i].GetComponent<SpriteRenderer>().sprite.name);
					digit = digit*(int)Mathf.Pow(10,(4-i));
				sum += digit;
				}
			}
			Debug.Log(sum);
			// A matching sum opens the lock only once keyEventCompleted is also set. destroy()
			// sets open before its wait, so the check starts it once; each enable clears open.
			if( sum==codeToMatch && Camera.main.GetComponent<Main_3>().keyEventCompleted) {
				StartCoroutine(destroy());
			}
		}
		} catch(Exception e) {
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString() );
		}
	}

	IEnumerator destroy() {
		open = true;
		yield return new WaitForSeconds(0.2f);
		// Scene 23 makes SetSprite start Level_clear.
		Main_3.current=23;
		Camera.main.GetComponent<Main_3>().SetSprite();
		Camera.main.GetComponent<Main_3>().EnableDisable();
		for(int i = 0; i<5; i++) {
			Destroy(box_array[i]);
		}
	}


}
