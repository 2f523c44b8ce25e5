/*
 * Holds the shared step counter current and advances it when a named layer object is clicked. The
 * first click on any such object moves 0 to 1; after that each step needs both the expected value
 * and the expected object name, and Main.SetSprite then redraws for the value.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour {

	public static int current = 0;
	private string[] Name_obj;

	private GameObject circle1;

	// Use this for initialization
	void Start () {
		circle1 = GameObject.Find ("Circle1");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Checks run top to bottom on the updated value, but each expects a different object name, so
	/// one click moves at most one step.
	/// </summary>
	void OnMouseUpAsButton () {
		if (current == 0) {
			current = 1;
		}
			
		if (current == 2 && this.gameObject.name == "Layer2_1") {
			current = 3;
		}
		if (current == 3 && this.gameObject.name == "Layer3") {
			current = 4;
		}

		if (current == 5 && this.gameObject.name == "Layer4_1") {
			try {
				current = 6;
			} catch (System.Exception ex) {
				ExceptionReport.ShowAlert (ex.ToString (), ex.Message.ToString ());
			}
		}
		if (current == 6 && this.gameObject.name == "Layer5") {
			current = 7;
		}
		if (current == 7 && this.gameObject.name == "Layer6") {
			current = 8;
		}

		if (current == 9 && this.gameObject.name == "Layer7_1") {
			current = 10;
		}

		// This step also needs Circle1's hover set and Main.once true.
		if (current == 10 && this.gameObject.name == "Layer8" && circle1.GetComponent<Circle1> ().hover && Camera.main.GetComponent<Main> ().once) {
			current = 11;
		}
		if (current == 11 && this.gameObject.name == "Layer9") {
			current = 12;
		}

		if (current == 13 && this.gameObject.name == "Layer10_1") {
			current = 20;
		}

		if (current == 15 && this.gameObject.name == "Layer12") {
			current = 16;
		}

		if (current == 17 && this.gameObject.name == "Layer13_1") {
			current = 18;
		}

		if (current == 18 && this.gameObject.name == "Layer14" && circle1.GetComponent<Circle1> ().hover) {
			current = 19;
		}

		if (current == 20 && this.gameObject.name == "Layer11_0") {
			current = 14;
		}
		if (current == 21 && this.gameObject.name == "Layer15") {
			current = 15;
		}

		Camera.main.GetComponent <Main> ().SetSprite ();
	}
}
