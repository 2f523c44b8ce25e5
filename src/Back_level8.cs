/*
 * Shows a back button driven by the static view index Main_8.current, and uses it to return Main_8
 * to view 0. Start hides the button and caches two sprites for the child: its normal one and a
 * hover one. Each frame, Update then shows or hides the button, its collider and its child, and
 * while the button is shown the Escape key also goes back. Both the click and Escape go through
 * Go_Back, which resets the index and asks Main_8 to redraw.
 */
using UnityEngine;

public class Back_level8 : MonoBehaviour
{
    public GameObject Magnet_3d;
    Main_8 Main_obj;
    private Sprite Back_ray_hover;
    private Sprite back_ray;
    private Transform Child;
    /// <summary>
    /// Copy of Main_8.current taken in the last Update; Go_Back tests this copy, not the static.
    /// </summary>
    int a;
    // Use this for initialization
    void Start()
    {
        try
        {
            // Hidden until the first Update decides; while its collider is disabled the mouse
            // handlers receive no clicks.
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            Main_obj = Camera.main.GetComponent<Main_8>();
            this.Child = gameObject.transform.GetChild(0);
            back_ray = this.Child.GetComponent<SpriteRenderer>().sprite;
            Back_ray_hover = Resources.Load<Sprite>("Back_ray_hover");
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }

    // Update is called once per frame
    void Update()
    {
        try
        {
            a = Main_8.current;
            // Shown only for views 1 and up, except view 12, and only while NewBehaviourScript
            // allows going back.
            if (a >= 1 && a != 12 && NewBehaviourScript.Allow_back)
            {
                // On view 10 the button stays hidden while Magnet_3d is active in the hierarchy.
                if (Magnet_3d != null && Magnet_3d.activeInHierarchy && a == 10)
                {
                    gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    Child.GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    Child.GetComponent<SpriteRenderer>().enabled = true;
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {

                        Go_Back();
                    }
                }

            }
            else
            {
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
                Child.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
    void OnMouseUpAsButton()
    {
        Go_Back();
    }

    void Go_Back()
    {
        if (a >= 1)
        {
            Main_8.current = 0;
        }
        Main_obj.SetSprite();
    }

    void OnMouseOver()
    {
        gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Back_ray_hover;
    }

    void OnMouseExit()
    {
        gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = back_ray;
    }
}
