using UnityEngine;

public class PlayerController : MonoBehaviour {
	
	
	public float Force;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		 if(Input.GetMouseButtonDown(0)){GetForceOnPlayer();}
		
	}
	
	
	void GetForceOnPlayer()
	{
		if(transform.rigidbody2D == null) return;
		
		transform.rigidbody2D.AddForce(new Vector2(26,50)*Force);
		// Detached so parent movement no longer carries the player after launch.
		transform.parent = null;
		
	}
	
	
}
