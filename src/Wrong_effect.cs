/*
 * Blinks this object's sprite twice when Wrong_snap is called, leaving it hidden afterwards.
 */
using UnityEngine;
using System.Collections;

public class Wrong_effect : MonoBehaviour {

		public void Wrong_snap(){

				StartCoroutine (this.effect ());
		}

		IEnumerator effect() {

				// On at 0.1 s, off at 0.2, on at 0.3, off at 0.4, counted in scaled game time.
				yield return new WaitForSeconds (0.1f);
				gameObject.GetComponent<SpriteRenderer> ().enabled = true;
				yield return new WaitForSeconds (0.1f);
				gameObject.GetComponent<SpriteRenderer> ().enabled = false;
				yield return new WaitForSeconds (0.1f);
				gameObject.GetComponent<SpriteRenderer> ().enabled = true;
				yield return new WaitForSeconds (0.1f);
				gameObject.GetComponent<SpriteRenderer> ().enabled = false;

		}


}
