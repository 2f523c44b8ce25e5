using UnityEngine;

public class Rotator : MonoBehaviour
{
    void OnMouseUpAsButton()
    {
        try
        {
            // Steps 60 degrees, then rounds to the nearest multiple of 60, so angles stay exact for
            // the puzzle checks even when the angle reads back a little under the step.
            transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + 60);
            int temp = Mathf.RoundToInt(transform.eulerAngles.z / 60);
            transform.eulerAngles = new Vector3(0, 0, temp * 60);
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
}
