/*
 * Manages keys under circles named Circle1 to Circle5: a click toggles a key's Active flag and
 * paints its parent circle to match, and pairing active keys across Circle1 and Circle2 sets the
 * shared can_open flag.
 */
using UnityEngine;

public class Key : MonoBehaviour {

	public bool Active;
	public static bool can_open;

	private Sprite Circle_active_sprite;
	private Sprite Circle_sprite;

	public int a;

	// Use this for initialization
	void Start () {
		Circle_sprite = Resources.Load <Sprite> ("Circle");
		Circle_active_sprite = Resources.Load <Sprite> ("Circle_active");
	}
	
	// Update is called once per frame
	void Update () {
		// While current is 10, 11 or 12 and can_open is set, the key under Circle1 shows the
		// Dual_key sprite.
		if (GamePlay.current == 12 || GamePlay.current == 11 || GamePlay.current == 10) {
			if (can_open == true && this.gameObject != null && this.gameObject.transform.parent.name == "Circle1") {
				this.gameObject.GetComponent<SpriteRenderer> ().sprite = Resources.Load <Sprite> ("Dual_key");
			}
		}
	}

	void OnMouseUpAsButton () {
		try {
			for (int i = 0; i < 5; i++) {
				if (this.gameObject.transform.parent != null && this.gameObject.transform.parent.gameObject.name == "Circle" + (i + 1)) {
					a = i + 1;

					// For example, clicking the key under Circle2 while Circle1's key is Active
					// makes this key Active, destroys it and sets can_open, so Circle2 is then
					// painted active.
					if ((a == 2 && GameObject.Find ("Circle1").transform.childCount > 0 && GameObject.Find ("Circle1").transform.FindChild ("Key(Clone)").GetComponent<Key> ().Active) || (a == 1 && GameObject.Find ("Circle2").transform.childCount > 0 && GameObject.Find ("Circle2").transform.FindChild ("Key(Clone)").GetComponent<Key> ().Active)) {
						Active = true;
						Destroy (this.gameObject);
						can_open = true;
					} else {
						Active = !Active;
					}

					if (GamePlay.current == 16 && a == 1) {
						Active = true;
						can_open = true;
					}

					break;
				}
			}

			// a stays 0 until a key first matches a parent; after that it keeps the last matched
			// index.
			if (a != 0) {
				if (Active) {
					GameObject.Find ("Circle" + a).GetComponent<SpriteRenderer> ().sprite = Circle_active_sprite;
				} else {
					GameObject.Find ("Circle" + a).GetComponent<SpriteRenderer> ().sprite = Circle_sprite;
				}
			}
		} catch (System.Exception ex) {
			ExceptionReport.ShowAlert (ex.ToString (), ex.Message.ToString ());
		}

	}
}
