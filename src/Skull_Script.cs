/*
 * Plays a skull reward animation in two passes, each started by Skull_effect timestamping it. The
 * first pass moves the skull to the origin, shows a black backdrop and this level's skull part,
 * and renderer_switch blinks that part. renderer_switch then sets once and calls Skull_effect
 * again. The second pass moves the skull up to y = 8 and stops there with the part shown. Start
 * picks the part by scene name.
 */
using UnityEngine;
using System.Collections;

public class Skull_Script : MonoBehaviour
{
    public GameObject particle;
    bool skull_bool;
    float skull_time;
    bool once = false;
    /// <summary>
    /// Child name of this scene's skull part; set only for the five scenes tested in Start.
    /// </summary>
    string name_part;
	// Use this for initialization
	void Start ()
    {

        if (Application.loadedLevelName == "Level_1")
        {
            name_part = "Part1";
        }
        else if (Application.loadedLevelName == "Level_4")
        {
            name_part = "Part2" ;
        }
        else if (Application.loadedLevelName == "Level_6")
        {
            name_part = "Part3";
        }
        else if (Application.loadedLevelName == "Level_7")
        {
            name_part = "Part4";
        }
        else if (Application.loadedLevelName == "Level_8")
        {
            name_part = "Part5";
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        try
        {
            if (skull_bool)
            {
                // Real time makes the motion ignore Time.timeScale, and squaring eases it in. The
                // factor 2 * t * t reaches 1 after about 0.71 seconds, where the clamped Lerp
                // returns its target exactly.
                float current = Time.realtimeSinceStartup - skull_time;
                current *= current;
                if (once)
                {
                    if (Application.loadedLevelName == "Level_8")
                    {
                        // In Level_8, Layer_7 is moved to z = -1 on every frame of the upward
                        // pass.
                        Transform layer_7 = GameObject.Find("Layer_7").transform;
                        layer_7.localPosition = new Vector3(layer_7.localPosition.x, layer_7.localPosition.y, -1);
                    }
                    transform.position = Vector3.Lerp(transform.position, 8 * Vector3.up, current * 2);

                    // The cast truncates, so any y below 8 reads as 7 or less; the pass ends when
                    // the clamped Lerp lands on 8.
                    if ((int)(transform.position.y) == 8)
                    {
                        transform.FindChild(name_part).gameObject.SetActive(true);
                        skull_bool = false;
                    }
                }
                else
                {

                    transform.position = Vector3.Lerp(transform.position, Vector3.zero, current * 2);
                    if (transform.position == Vector3.zero)
                    {
                       
                        transform.FindChild("Black").gameObject.SetActive(true);
                        transform.FindChild(name_part).gameObject.SetActive(true);
                        StartCoroutine(renderer_switch());
                        skull_bool = false;
                    }
                }

            }
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
   public void Skull_effect()
    {
        try
        {
            skull_bool = true;
            skull_time = Time.realtimeSinceStartup;
            if (PlayerPrefs.GetInt("skull1")==1)
            {
                transform.FindChild("Part2").gameObject.SetActive(true);
            }
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }   
    IEnumerator renderer_switch()
    {
        // Seven steps 0.1 seconds apart; even steps show the part and odd steps hide it, so the
        // last step, 6, leaves it shown.
        for (int i = 0; i < 7; i++)
        {
            yield return new WaitForSeconds(.1f);
            if (i % 2 == 0)
            {
                transform.FindChild(name_part).gameObject.SetActive(true);
            }
            else
            {
                transform.FindChild(name_part).gameObject.SetActive(false);
            }
        }
        // Level_8 also starts the Quad's lerp and the particle effect and then pauses 5 seconds;
        // other scenes pause 1 second.
        if (Application.loadedLevelName=="Level_8")
        {
            GameObject quad = GameObject.Find("Quad");
            quad.GetComponent<NewBehaviourScript>().start_lerp();
            particle.SetActive(true);
            particle.GetComponent<Particle>().Particle_Start();
            yield return new WaitForSeconds(5);
        }
        else
        {
            yield return new WaitForSeconds(1);
        }
    transform.FindChild("Black").gameObject.SetActive(false);
        // once switches Update to the upward pass, and Skull_effect restarts the timer for it.
        once = true;
        Skull_effect();
    }
}
