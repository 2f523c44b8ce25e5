/*
 * Drives one inventory slot in Main_8's scene: an empty slot falls back to the plain circle
 * sprite, and a click on a filled slot tells Main_8 which slot it is and whether to select it.
 */
using UnityEngine;

public class Circle_Script_8 : MonoBehaviour {

    private Sprite Circle_sprite;
	// Use this for initialization
	void Start () {
        Circle_sprite = Resources.Load<Sprite>("Circle");
    }
	
	// Update is called once per frame
	void Update () {
        try
        {
            if (gameObject.transform.childCount == 0)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = Circle_sprite;
            }
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
    void OnMouseDown()
    {
        try
        {
            if (gameObject.transform.childCount != 0)
            {
                bool enable = false;
                // enable is true only while the slot still shows the plain circle sprite.
                if (gameObject.GetComponent<SpriteRenderer>().sprite == Circle_sprite)
                {
                    enable = true;
                }
                // Passes the name without its first six characters, so a slot named Circle3 sends
                // "3".
                Camera.main.GetComponent<Main_8>().Circle_Hover(gameObject.name.Substring(6), enable);
            }
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
}
