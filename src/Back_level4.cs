/*
 * Shows and hides a back button for the Main_4 scenes, and steps Main_4.current back when the
 * button is clicked or Escape is pressed. Start hides the button, its collider and its child icon,
 * and keeps the child's sprite. Update then copies Main_4.current into a on each frame and shows
 * all three parts only for allowed scenes. Go_Back maps a to the scene to return to and asks
 * Main_4 to redraw, while hovering swaps the child icon between the stored sprite and the hover
 * sprite.
 */
using UnityEngine;

public class Back_level4 : MonoBehaviour 
{
	Sprite Back_ray_hover1;
	Sprite back_ray1;
	Transform Child;
	int a;
	void  Start ()
	{
	  try
	   {
		  gameObject.GetComponent<SpriteRenderer> ().enabled = false;
		  gameObject.GetComponent<BoxCollider2D> ().enabled = false;
		  Child = gameObject.transform.GetChild (0);
		  back_ray1 = Child.GetComponent<SpriteRenderer> ().sprite;
		  Child.GetComponent<SpriteRenderer> ().enabled = false;
		
	
		Back_ray_hover1 = Resources.Load<Sprite>("Back_ray_hover");

	   }
     catch(System.Exception ex)
	   {
		 ExceptionReport.ShowAlert(ex.ToString(),ex.Message.ToString());
	   }
	  
	}
		void Update()
		{
		  try
		    {
				 a=Main_4.current;
			// The button stays hidden in scenes 0, 2, 12 and 23, and also whenever Allow_back is
			// false.
			if (a>=1 && a!=2&& a!=12 &&a!=23 && NewBehaviourScript.Allow_back==true)
				{
					gameObject.GetComponent<SpriteRenderer> ().enabled = true;
					gameObject.GetComponent<BoxCollider2D> ().enabled = true;
                    Child.GetComponent<SpriteRenderer>().enabled = true;
					
					if(Input.GetKeyDown(KeyCode.Escape))
						{
							Go_Back();
						}
				}
				else
				{
					gameObject.GetComponent<SpriteRenderer> ().enabled = false;
					gameObject.GetComponent<BoxCollider2D> ().enabled = false;
                    Child.GetComponent<SpriteRenderer>().enabled = false;
				}
			}
          catch(System.Exception ex)
        	{
		 	ExceptionReport.ShowAlert(ex.ToString(),ex.Message.ToString());
	    	}
		}
		void OnMouseUpAsButton()
		{
			Go_Back();
		}

	void Go_Back()
	{
	 try
	   {
			// Go_Back uses a as read by the last Update. For example, an a of 7 matches neither
			// test, so current stays 7 and only the redraw runs.
			if(a==1 || a==3 || a==4 || a==5 || a==14 || a==15 || a==9 || a==10 || a==11 || a>=18 || a==13)
			  {
			   Main_4.current=0;
			  }
			if(a==16)
			  {
			    Main_4.current=15;
			  }
			Camera.main.GetComponent<Main_4>().SetSprite ();
		  
		}
      catch(System.Exception ex)
	    {
		  ExceptionReport.ShowAlert(ex.ToString(),ex.Message.ToString());
	    }
    }

	void OnMouseOver()
      {
           gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Back_ray_hover1;
         }
	void OnMouseExit()
      {
            gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = back_ray1;
          }

}
