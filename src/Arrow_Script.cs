using UnityEngine;

public class Arrow_Script : MonoBehaviour {

	/// <summary>
	/// Where the hint arrow stands. Main.SetSprite moves it for each stage, and Restart puts it back.
	/// </summary>
	public static float x = 5.87f;
	public static float y = 0.47f;

	// Update is called once per frame
	void Update () {
		transform.position = new Vector3 (x, y, transform.position.z);
	}
}
