/*
 * Plays this object's particle system on request, passing any exception to
 * ExceptionReport.ShowAlert.
 */
using UnityEngine;

public class Particle : MonoBehaviour {

	public void Particle_Start () {
		try {
			GetComponent<ParticleSystem> ().Play ();
		} catch (System.Exception ex) {
			ExceptionReport.ShowAlert (ex.ToString (), ex.Message.ToString ());
		}
	}
}
