using UnityEngine;
using System;

public class Alphabets : MonoBehaviour {
	
	GameObject[] circle_array;
	int min;

	// Use this for initialization
	void Start () {
		circle_array = new GameObject[7];
		for (int i = 0; i < circle_array.Length; i++) {
			circle_array[i]=GameObject.Find(""+(i+1)+"_obj");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Moves this object into the first empty slot among "1_obj".."7_obj". min = circle_array.Length
	/// means every slot is full, and the object stays put.
	/// </summary>
	public void Circle_Sorting()
	{
		try {
			min = circle_array.Length;
			for (int i = 0; i < circle_array.Length; i++) {
				if (circle_array [i] != null && circle_array [i].transform.childCount == 0) {
					min = i;
					break;
				}
			}
			
			if (min < circle_array.Length) {
				transform.localRotation=Quaternion.identity;
				transform.parent=circle_array[min].transform;
				transform.position = circle_array [min].transform.position;
			} 
		} catch(Exception e){
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString());
		}
	}
}
