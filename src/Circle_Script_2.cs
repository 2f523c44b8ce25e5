using UnityEngine;

public class Circle_Script_2 : MonoBehaviour {
	private Sprite Circle_sprite;
	// Use this for initialization
	void Start () {
		Circle_sprite = Resources.Load<Sprite>("Circle");
	}
	
	// Update is called once per frame
	void Update () {
		try{
			// With no child left, the circle goes back to its plain sprite.
			if(gameObject.transform.childCount == 0){
				
				gameObject.GetComponent<SpriteRenderer>().sprite = Circle_sprite;
			}
		}
		catch(System.Exception e){
			ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
		}
	}
	void OnMouseDown(){
		try{
			if(gameObject.transform.childCount != 0){
				
				bool enable = false;
				if( gameObject.GetComponent<SpriteRenderer>().sprite == Circle_sprite){
					enable = true;
				}
				// The name after its first six characters is passed, e.g. "Circle3" gives "3".
				// enable tells whether the plain sprite is showing.
				Camera.main.GetComponent<Main_2>().Circle_Hover(gameObject.name.Substring(6),enable);
			}
			
		}
		catch(System.Exception e){
			ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
		}
	}
}
