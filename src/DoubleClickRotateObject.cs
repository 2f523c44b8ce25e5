/*
 * Turns a piece by a quarter step when it is clicked without being moved, and only while its
 * parent object is named "basic". OnMouseDown records the position, and a release at that same
 * position is the trigger, so a dragged piece is ignored. OnDoubleClick then snaps the z angle and
 * calls the piece's Puzzle.snap_wrong.
 */
using UnityEngine;

public class DoubleClickRotateObject : MonoBehaviour {
    Ray ray;
    RaycastHit hit;
    Vector3 downpos = Vector3.zero;
    public static bool isDoubleClick = false;

    void OnMouseDown() 
    {
        downpos = gameObject.transform.position; 
    }

    void OnMouseUpAsButton()
    {
         try
        {
                if (gameObject.transform.position == downpos)
                {
                    if (gameObject.transform.parent.gameObject.name == "basic")
                    {
                        OnDoubleClick();
                    }
                }
         }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }

    void OnDoubleClick()
    {
        try
        {
            int angle = (int)gameObject.transform.rotation.eulerAngles.z;
            angle = Mathf.Abs(angle);

            // The angle is rounded up to the next multiple of 90 and then 90 is subtracted. For
            // example, z 100 gives 180 and then 90, z 90 gives 90 and then 0, and z 0 gives 0 and
            // then -90, so an exact quarter turn steps down by 90.
            if (angle > 0 && angle <= 90)
            {
                angle = 90;
            }
            else if (angle > 90 && angle <= 180)
            {
                angle = 180;
            }
            else if (angle > 180 && angle <= 270)
            {
                angle = 270;
            }
            else
            {
                angle = 0;
            }
            Vector3 vec = new Vector3(0, 0, angle - 90);

            gameObject.transform.eulerAngles = vec;
            gameObject.GetComponent<Puzzle>().snap_wrong();
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }

    }
}
