/*
 * Clears the static stage counters and flags of several levels when this object is clicked, then
 * loads the Level_selection scene.
 */
using UnityEngine;

public class Restart : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    /// <summary>
    /// Static fields outlive scene loads, so they are reset here before the new scene starts.
    /// </summary>
    void OnMouseUpAsButton() {
        try {
            Arrow_Script.x = 5.87f;
            Arrow_Script.y = 0.47f;
            GamePlay.current = 0;
            Key.can_open = false;
            Gameplay_2.current = 0;
            Back_level2.back_layer16 = false;
            Layer16.zoom = false;

            Main_3.current = 0;
            Main_4.current = 0;
            Main_5.current = 0;
            Main_6.current = 0;

            Application.LoadLevel("Level_selection");
        }
        catch (System.Exception ex) {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
}
