using UnityEngine;

public class AnimTrail : MonoBehaviour {
	
	
	private float x;
	private float y;
	// Use this for initialization
	void Start () {
	
	
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0) ){
			// Each click restarts the clip 0.5 seconds in, not from its beginning.
			animation["MyAnim"].time = 0.5f;
			animation.Play("MyAnim");
		}
	
	}
	
	Vector3 Position(){
		x = Random.Range(-2.15f, 2.24f);
		y = 2.54f;
		return new Vector3(x, y, 0); 
		
		
	}
	
	
}
