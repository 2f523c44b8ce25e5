using UnityEngine;

/// <summary>
/// Level 4 controller: current is the index of the view shown, and only Layer_array[current] is
/// active; index i holds object "Layer" + (i + 1).
/// </summary>
public class Main_4 : MonoBehaviour {

	public GameObject[] circle_array;
	GameObject[] Layer_array;

	/// <summary>
	/// Static, so the back button can read and write it. Start resets it because a static value
	/// survives scene loads.
	/// </summary>
	public static int current;

	Sprite Circle_sprite, Circle_active;

	// Use this for initialization
	void Start () {
		try {
			current = 0;
			Circle_sprite = Resources.Load<Sprite> ("Circle");
			Circle_active = Resources.Load<Sprite> ("Circle_active");
			// Lookups must come before SetSprite, because GameObject.Find sees only active objects.
			Assignment ();
			SetSprite ();
			GameObject.Find ("Sound_bg").GetComponent<AudioSource> ().mute = false;
		} catch (System.Exception ex) {
			ExceptionReport.ShowAlert (ex.ToString (), ex.Message.ToString ());
		}
	}

	public void SetSprite () {
		try {
			for (int i = 0; i < Layer_array.Length; i++) {
				if (Layer_array [i] != null) {
					Layer_array [i].SetActive (false);
				}
			}
			Layer_array [current].SetActive (true);
		} catch (System.Exception ex) {
			ExceptionReport.ShowAlert (ex.ToString (), ex.Message.ToString ());
		}
	}

	void Assignment () {
		circle_array = new GameObject[5];
		for (int i = 0; i < circle_array.Length; i++) {
			circle_array [i] = GameObject.Find ("Circle" + (i + 1));
		}
		Layer_array = new GameObject[24];
		for (int i = 0; i < Layer_array.Length; i++) {
			Layer_array [i] = GameObject.Find ("Layer" + (i + 1));
		}
	}

	/// <summary>
	/// index is the 1-based slot number as text. Every slot goes back to the plain circle, and the
	/// slot is highlighted when enable is set.
	/// </summary>
	public void Circle_Hover (string index, bool enable) {
		try {
			for (int i = 0; i < circle_array.Length; i++) {
				circle_array [i].GetComponent<SpriteRenderer> ().sprite = Circle_sprite;
			}
			if (enable) {
				circle_array [int.Parse (index) - 1].GetComponent<SpriteRenderer> ().sprite = Circle_active;
			}
		} catch (System.Exception ex) {
			ExceptionReport.ShowAlert (ex.ToString (), ex.Message.ToString ());
		}
	}
}
