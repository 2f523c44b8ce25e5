/*
 * Drag-to-push blocks. The number after the first five characters of the object's name picks the
 * block's axis, and each frame the position is clamped along that axis. Pressing the block hands
 * that number to Main_9.kinematic_manage. Dragging adds a force in the mouse's direction and calls
 * Main_9.block_check once the block has stopped.
 */
using UnityEngine;
using System;

public class Force : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		try {
			// Numbers above 3 slide horizontally, with 7 limited to a narrower x range; 3 and
			// below slide vertically within y -2 to 0.38.
			if (int.Parse (gameObject.name.Substring (5)) > 3) {
				if (int.Parse (gameObject.name.Substring (5)) == 7) {
					transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -1.63f, 0.82f), transform.position.y, transform.position.z); //Limit the x position of the box
				} else {
					transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -2.14f, 1.28f), transform.position.y, transform.position.z); //Limit the x position of the box
				}
			} else {
				transform.position = new Vector3 (transform.position.x, Mathf.Clamp (transform.position.y, -2f, 0.38f), transform.position.z);    //Limit the y position of the box
			}
		} catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}
	void OnMouseDown()
	{
		Camera.main.GetComponent<Main_9>().kinematic_manage (int.Parse(gameObject.name.Substring (5)));
	}
	void OnMouseDrag()
	{
		try {
			// Each drag frame adds 200 units along the block's axis, signed by the mouse motion; a
			// frame with no motion on that axis adds nothing.
			if (gameObject.GetComponent<Rigidbody2D> () != null) {
				if (int.Parse (gameObject.name.Substring (5)) > 3) {
					if (Input.GetAxis ("Mouse X") > 0) {
						Debug.Log ("Right");
						gameObject.rigidbody2D.AddForce (new Vector2 (200f, 0));
					}
					if (Input.GetAxis ("Mouse X") < 0) {
						Debug.Log ("Left");
						gameObject.rigidbody2D.AddForce (new Vector2 (-200f, 0));
					}
				} else {
					if (Input.GetAxis ("Mouse Y") > 0) {
						Debug.Log ("Up");
						gameObject.rigidbody2D.AddForce (new Vector2 (0, 200f));
					}
					if (Input.GetAxis ("Mouse Y") < 0) {
						Debug.Log ("Down");
						gameObject.rigidbody2D.AddForce (new Vector2 (0, -200f));
					}
				}
			}
			if (gameObject.rigidbody2D.velocity == Vector2.zero) {
				Camera.main.GetComponent<Main_9> ().block_check ();
			}
		} catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}
}
