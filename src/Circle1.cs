/*
 * Toggles a circle's selected look on mouse down and keeps the result in hover, which GamePlay
 * reads before some state steps.
 */
using UnityEngine;

public class Circle1 : MonoBehaviour {

	public bool hover;
	private Sprite Circle_sprite;
	private Sprite Circle_active;

	// Use this for initialization
	void Start () {
		hover = false;
		Circle_sprite = Resources.Load <Sprite> ("Circle");
		Circle_active = Resources.Load <Sprite> ("Circle_active");
	}
		
	void OnMouseDown () {
		try {
			if (this.gameObject.transform.childCount > 0) {
				// A circle holding a hammer_mouth or handle child can only be switched on, and
				// only when GamePlay.current is 10; other circles flip on each press.
				if (this.gameObject.transform.GetChild (0).name.Contains ("hammer_mouth") || this.gameObject.transform.GetChild (0).name.Contains ("handle")) {
					if (GamePlay.current == 10) {
						hover = true;
					}
				} else {
					hover = !hover;
				}
								
				if (hover == true) {
					this.gameObject.GetComponent<SpriteRenderer> ().sprite = Circle_active;
				} else {
					this.gameObject.GetComponent<SpriteRenderer> ().sprite = Circle_sprite;
				}
			}
		} catch (System.Exception ex) {
			ExceptionReport.ShowAlert (ex.ToString (), ex.Message.ToString ());
		}
	}
}
