using UnityEngine;

/// <summary>
/// Inventory slot; clicks are forwarded to Main_4 only when the slot holds an item.
/// </summary>
public class CircleScript4 : MonoBehaviour 
{
	Sprite Circle_sprite;

	public static bool Hover;
	
	// Use this for initialization
	void Start () 
	{
		Circle_sprite = Resources.Load<Sprite> ("Circle");

		Hover = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
	    try
	      {
		     // An empty slot goes back to the plain circle sprite every frame.
		     if (gameObject.transform.childCount == 0) 
		        {
			     gameObject.GetComponent<SpriteRenderer> ().sprite = Circle_sprite;
		        }
	      }
       catch(System.Exception ex)
	     {
		   ExceptionReport.ShowAlert(ex.ToString(),ex.Message.ToString());
	     }
	}
	void OnMouseUpAsButton()
	{
		try
		{
			if(gameObject.transform.childCount!=0)
			{
				bool enable=false;
				// enable is true when the slot shows the plain circle sprite, that is, it is not
				// yet highlighted.
				if(gameObject.GetComponent<SpriteRenderer> ().sprite == Circle_sprite)
				{
					enable=true;
				}
				// Substring(6) takes the slot number from a name like "Circle3".
				Camera.main.GetComponent<Main_4> ().Circle_Hover(gameObject.name.Substring (6),enable);

			 }
		}
      catch(System.Exception ex)
	     {
		   ExceptionReport.ShowAlert(ex.ToString(),ex.Message.ToString());
	     }
		
	}
}
