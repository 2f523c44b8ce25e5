/*
 * On mouse down, for a circle with at least one child, checks whether its sprite is the plain
 * Circle sprite loaded in Start.
 */
using UnityEngine;

public class Circle_Script : MonoBehaviour {

	private Sprite Circle_sprite;

	// Use this for initialization
	void Start () {
		Circle_sprite = Resources.Load <Sprite> ("Circle");
	}

	void OnMouseDown () {
		try {
			if (this.gameObject.transform.childCount > 0) {
				bool Empty= false;

				if (this.gameObject.GetComponent<SpriteRenderer> ().sprite == Circle_sprite) {
					Empty = true;
				}
			}
		} catch (System.Exception ex) {
			ExceptionReport.ShowAlert (ex.ToString (), ex.Message.ToString ());
		}
	}
}
