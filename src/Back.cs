/*
 * Shows a back control only while GamePlay.current is 1, 4, 8, 12 or 16, and on a click or Escape
 * moves that state on by one and asks Main to redraw. Update shows or hides the object, its
 * collider and its first child's renderer every frame, and the child's sprite swaps while the
 * pointer is over it.
 */
using UnityEngine;

public class Back : MonoBehaviour {

	private Main Main_obj;

	private Sprite Back_ray_hover;
	private Sprite back_ray;

	private Transform Child;

	// Use this for initialization
	void Start () {
		this.gameObject.GetComponent<SpriteRenderer> ().enabled = false;
		this.gameObject.GetComponent<BoxCollider2D> ().enabled = false;

		Main_obj = Camera.main.GetComponent <Main> ();

		// Keeps the child's starting sprite so OnMouseExit can restore it.
		Child = this.gameObject.transform.GetChild (0);
		back_ray = Child.GetComponent<SpriteRenderer> ().sprite;
		Back_ray_hover = Resources.Load <Sprite> ("Back_ray_hover");
	}
	
	// Update is called once per frame
	void Update () {
		try {
			if (GamePlay.current == 1 || GamePlay.current == 4 || GamePlay.current == 8 || GamePlay.current == 12 || GamePlay.current == 16) {
				this.gameObject.GetComponent<SpriteRenderer> ().enabled = true;
				this.gameObject.GetComponent<BoxCollider2D> ().enabled = true;
				Child.GetComponent<SpriteRenderer> ().enabled = true;

				if (Input.GetKeyDown (KeyCode.Escape)) {
					go_back ();
				}

			} else {
				this.gameObject.GetComponent<SpriteRenderer> ().enabled = false;
				this.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
				Child.GetComponent<SpriteRenderer> ().enabled = false;
			}
		} catch (System.Exception ex) {
			ExceptionReport.ShowAlert (ex.ToString (), ex.Message.ToString ());
		}
	}

	void OnMouseUpAsButton () {
		go_back ();
	}

	void go_back () {
		try {
			// Input within 1.25 seconds of Main.start_time is ignored; otherwise each matched
			// state moves to the next number, for example 8 becomes 9, and Main redraws.
			if (Time.time - Main.start_time > 1.25f) {
				if (GamePlay.current == 1) {
					GamePlay.current = 2;
				} else if (GamePlay.current == 4) {
					GamePlay.current = 5;
				} else if (GamePlay.current == 8) {
					GamePlay.current = 9;
				} else if (GamePlay.current == 12) {
					GamePlay.current = 13;
				} else if (GamePlay.current == 16) {
					GamePlay.current = 17;
				}

				Main_obj.SetSprite ();
			}
		} catch (System.Exception ex) {
			ExceptionReport.ShowAlert (ex.ToString (), ex.Message.ToString ());
		}
	}

	void OnMouseOver ()	{
		this.gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = Back_ray_hover;
	}
	void OnMouseExit () {
		this.gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = back_ray;
	}
}
