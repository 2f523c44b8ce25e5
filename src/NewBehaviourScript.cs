using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	/// <summary>
	/// The back buttons show only while this is true; it is false while the fade runs.
	/// </summary>
	public static bool Allow_back = true;
	bool lerp;
	float lerp_time;
	Color start_color;

	/// <summary>
	/// Fades the material's colour out over the 5 seconds that the skull waits in Level_8.
	/// </summary>
	public void start_lerp () {
		start_color = renderer.material.color;
		lerp_time = Time.time;
		lerp = true;
		Allow_back = false;
	}

	// Update is called once per frame
	void Update () {
		try {
			if (lerp) {
				renderer.material.color = Color.Lerp (start_color, new Color (start_color.r, start_color.g, start_color.b, 0), (Time.time - lerp_time) / 5f);
				if (Time.time - lerp_time >= 5f) {
					lerp = false;
					Allow_back = true;
				}
			}
		} catch (System.Exception ex) {
			ExceptionReport.ShowAlert (ex.ToString (), ex.Message.ToString ());
		}
	}

	// A fade whose object goes with its scene is over.
	void OnDestroy () {
		if (lerp)
			Allow_back = true;
	}
}
