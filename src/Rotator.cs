using UnityEngine;

public class Rotator : MonoBehaviour
{
    void OnMouseUpAsButton()
    {
        try
        {
            // Steps 60 degrees, then rounds down to a multiple of 60, so angles stay exact for the
            // puzzle checks.
            transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + 60);
            int temp = (int)transform.eulerAngles.z / 60;
            transform.eulerAngles = new Vector3(0, 0, temp * 60);
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
}
