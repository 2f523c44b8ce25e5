using System;
using UnityEngine;

public class Rotate : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each click turns the tile 90 degrees clockwise and rechecks the puzzle. The Main_9 component
    /// must be on Camera.main.
    /// </summary>
    void OnMouseUpAsButton()
    {
        try
        {
            gameObject.transform.Rotate(new Vector3(0, 0, -90));
            Camera.main.GetComponent<Main_9>().image_rotation_check();
        }
        catch (Exception e)
        {
            ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
        }
    }
}
