using UnityEngine;

public class Puzzle : MonoBehaviour {

	/// <summary>
	/// A piece whose z angle is not 0 is wrongly placed, and the Wrong_effect under it flashes.
	/// </summary>
	public void snap_wrong () {
		try {
			if ((int)transform.eulerAngles.z != 0) {
				GetComponentInChildren<Wrong_effect> ().Wrong_snap ();
			}
		} catch (System.Exception ex) {
			ExceptionReport.ShowAlert (ex.ToString (), ex.Message.ToString ());
		}
	}
}
