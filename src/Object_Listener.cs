/*
 * Turns Unity's OnMouseUpAsButton on a collider into a public delegate that other scripts assign
 * or append to.
 */
using System;
using UnityEngine;

public class Object_Listener : MonoBehaviour {

	public delegate void objectclick();

	public objectclick OnObjectOnMouseUpAsButton;

	public Object_Listener(){}

	void OnMouseUpAsButton()
	{
		try {
			if(OnObjectOnMouseUpAsButton != null)
				OnObjectOnMouseUpAsButton ();
		}catch(Exception e) {
			ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
		}

	}
}
