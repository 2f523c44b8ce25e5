/*
 * Wires the level-select buttons found as Level1 to Level10 so that a click loads the scene
 * Level_1 to Level_10. Buttons that are not found are skipped.
 */
using System;
using UnityEngine;
public class Level_selection : MonoBehaviour {

    GameObject[] Level_array;
    public Level_selection()   
	{
    }
    void Start()
    {
        try
        {
            Level_array = new GameObject[10];
            for (int i = 0; i < Level_array.Length; i++)
            {
                Level_array[i] = GameObject.Find("Level" + (i + 1));
                if (Level_array[i] != null)
                {
                    // The copy gives each closure its own number. If the delegate captured the
                    // loop variable, every button would load Level_11.
                    int sel = i + 1;
                    Level_array[i].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton = delegate
                    {
                        Application.LoadLevel("Level_" + sel);
                    };
                }
            }
        }
        catch (Exception e)
        {
            ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
        }
    }
}
