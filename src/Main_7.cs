/*
 * Runs a point-and-click level built from 21 full-screen layers: the static current selects the
 * one SetSprite shows, and click handlers wired in delegate_management change current and redraw.
 * depth_obj remembers how far the drum, chest, bucket and key areas have progressed, so clicking
 * an area's object reopens its furthest view. Update polls two puzzles, the rings on view 18 and
 * the five number boxes on view 11. Circle_Hover handles the inventory slots, where clicking one
 * half of a page or key while the other half is selected merges them. View 20 ends the level
 * through Level_clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;
public class Main_7 : MonoBehaviour
{
    float levelTime = 0;
    public GameObject Skull_bg;
    private GameObject Drum, Sari, Chest, Key, Door, Bucket, key_gold, page, page1_inventory, page2_inventory, key1_inventory, key2_inventory;
    public GameObject Box;
    /// <summary>
    /// Number boxes for the view 11 lock, created in the Layer_array[10] handler and destroyed by
    /// destroy_box.
    /// </summary>
    private GameObject[] box_array = new GameObject[5];
    /// <summary>
    /// circle_array holds the five slots Circle1 to Circle5; Layer_array[i] is the object named
    /// Layer(i+1), so index 0 is Layer1.
    /// </summary>
    public GameObject[] circle_array; GameObject[] Layer_array;
    Sprite Circle_active, Circle_sprite, page0, key0;
    /// <summary>
    /// Flags for the item in the selected slot; set_circle clears them all. key_selected and
    /// page_selected refer to the merged items named key0 and page0.
    /// </summary>
    bool key1_selected, key2_selected, page1_selected, page2_selected, key_selected;
    public bool page_selected;
    /// <summary>
    /// Ring start angles, picked when view 17 is shown and applied again on view 18.
    /// </summary>
    int a, b;
    bool circular;
    //depth
    public struct check_depth_struct
    {
        public check_depth_struct(int _drum_depth, int _chest_depth, int _key_depth, int _bucket_depth)
        {
            drum_depth = _drum_depth;
            chest_depth = _chest_depth;
            key_depth = _key_depth;
            bucket_depth = _bucket_depth;
        }

        public int drum_depth, chest_depth, key_depth, bucket_depth;
    };
    public static int current=0; check_depth_struct depth_obj;

    void Start()
    {
        try
        {
            // Reset because a static field keeps its value from an earlier load of the scene.
            current = 0;
            Circle_sprite = Resources.Load<Sprite>("Circle");
            Circle_active = Resources.Load<Sprite>("Circle_active");
            page0 = Resources.Load<Sprite>("Level7/page0");
            key0 = Resources.Load<Sprite>("Gold_key");
            // Must run first, since SetSprite and delegate_management use the objects it finds.
            Assignment();
            SetSprite();
            delegate_management();
            depth_obj = new check_depth_struct(0, 0, 0,0);
            // Hidden only after Assignment, because GameObject.Find does not return inactive
            // objects.
            page.SetActive(false);
            key_gold.SetActive(false);
            GameObject.Find("Sound_bg").GetComponent<AudioSource>().mute = false;
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
    void Update()
    {
        try
        {
            // Play time, reported by Level_clear.
            levelTime += Time.deltaTime;
            if (current == 18)
            {
                // The exact comparison with 0 depends on Rotator keeping ring angles at whole
                // multiples of 60. circular stops open() from being started again on every frame
                // while it waits.
                if (Layer_array[18].transform.FindChild("1").eulerAngles.z == 0 && Layer_array[18].transform.FindChild("2").eulerAngles.z == 0 && Layer_array[18].transform.FindChild("3").gameObject.activeInHierarchy && !circular)
                {
                    StartCoroutine(open());
                }
            }
            if (current == 11)
            {
                // Slots without a box keep 0 and false, so the check below fails until all five
                // exist.
                int[] num = new int[5];
                bool[] check = new bool[5];
                for (int i = 0; i < 5; i++)
                {
                    if (box_array[i] != null)
                    {
                        num[i] = box_array[i].GetComponent<Rotate_number>().number;
                        check[i] = !box_array[i].GetComponent<Rotate_number>().rotate;
                    }
                }
                // Opens with the code 1, 4, 6, 2, 7 and no box still turning, and only after the
                // bucket page was taken (bucket_depth 1) and the drum reached its last step
                // (drum_depth 6).
                if (num[0] == 1 && num[1] == 4 && num[2] == 6 && num[3] == 2 && num[4] == 7 && check[0] && check[1] && check[2] && check[3] && check[4] && depth_obj.bucket_depth == 1 && depth_obj.drum_depth == 6)
                {
                    StartCoroutine(box());
                }
            }

        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
    public void SetSprite()
    {
        try
        {
            // Leaves only Layer_array[current] active; every handler sets current first and then
            // calls this.
            Disable_All_Sprite();
            Layer_array[current].SetActive(true);
            if (current == 17)
            {
                // Integer Random.Range excludes the upper bound, so each ring starts at 60, 120,
                // 180 or 240 degrees and never at the solved angle 0.
                a = Random.Range(1, 5) * 60;
                b = Random.Range(1, 5) * 60;
                Layer_array[current].transform.FindChild("1").gameObject.transform.eulerAngles = new Vector3(0, 0, a);
                Layer_array[current].transform.FindChild("2").gameObject.transform.eulerAngles = new Vector3(0, 0, b);
            }
            if (current == 18)
            {
                Layer_array[current].transform.FindChild("1").gameObject.transform.eulerAngles = new Vector3(0, 0, a);
                Layer_array[current].transform.FindChild("2").gameObject.transform.eulerAngles = new Vector3(0, 0, b);
            }
            // View 20 is reached only from the door with the merged key and ends the level.
            if (current == 20)
            {
                StartCoroutine(Level_clear());
            }
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
    void Disable_All_Sprite()
    {
        for (int i = 0; i < Layer_array.Length; i++)
        {
            // Skips layers that GameObject.Find did not find.
            if (Layer_array[i] != null)
            {
                Layer_array[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// a is the slot number as text, 1 to 5, turned into an index by int.Parse(a) - 1; enable false
    /// makes the click only clear the selection.
    /// </summary>
    public void Circle_Hover(string a, bool enable)
    {
        try
        {
            // Clicking one page half while the other is selected merges them: page1 is destroyed
            // and page2 is renamed page0 with the page0 sprite.
            if ((circle_array[int.Parse(a) - 1].transform.GetChild(0).name.Contains("page1") && page2_selected) || ((circle_array[int.Parse(a) - 1].transform.GetChild(0).name.Contains("page2") && page1_selected)))
            {
                Destroy(page1_inventory);

                page2_inventory.GetComponent<SpriteRenderer>().sprite = page0;
                page2_inventory.name = "page0";
                set_circle();

            }
            else if ((circle_array[int.Parse(a) - 1].transform.GetChild(0).name.Contains("key1") && key2_selected) || ((circle_array[int.Parse(a) - 1].transform.GetChild(0).name.Contains("key2") && key1_selected)))
            {
                // Same merge for the key halves: key2 becomes key0 with the gold key sprite.
                Destroy(key1_inventory);
                key2_inventory.GetComponent<SpriteRenderer>().sprite = key0;
                key2_inventory.name = "key0";
                set_circle();
            }
            else
            {
                // Clears every highlight and flag first, so at most one slot stays selected.
                set_circle();
                if (enable)
                {
                    circle_array[int.Parse(a) - 1].GetComponent<SpriteRenderer>().sprite = Circle_active;
                    if (circle_array[int.Parse(a) - 1].transform.GetChild(0).name.Contains("key1"))
                    {
                        key1_selected = true;
                    }
                    if (circle_array[int.Parse(a) - 1].transform.GetChild(0).name.Contains("key2"))
                    {
                        key2_selected = true;
                    }
                    if (circle_array[int.Parse(a) - 1].transform.GetChild(0).name.Contains("page1"))
                    {
                        page1_selected = true;
                    }
                    if (circle_array[int.Parse(a) - 1].transform.GetChild(0).name.Contains("page2"))
                    {
                        page2_selected = true;
                    }
                    // Each slot child's name is tested against all six item names by substring.
                    if (circle_array[int.Parse(a) - 1].transform.GetChild(0).name.Contains("page0"))
                    {
                        page_selected = true;
                    }
                    if (circle_array[int.Parse(a) - 1].transform.GetChild(0).name.Contains("key0"))
                    {
                        key_selected = true;
                    }
                }
            }
            // Selecting the merged page opens the page overlay, which the page click handler
            // closes again.
            if (page_selected)
            {
                page.SetActive(true);
            }

        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
    void set_circle()
    {
        try
        {
            for (int i = 0; i < circle_array.Length; i++)
            {
                circle_array[i].GetComponent<SpriteRenderer>().sprite = Circle_sprite;
            }
            key_selected = false;
            key1_selected = false;
            key2_selected = false;
            page1_selected = false;
            page2_selected = false;
            page_selected = false;
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }

    }
    void Assignment()
    {
        try
        {
            circle_array = new GameObject[5];
            circle_array[0] = GameObject.Find("Circle1");
            circle_array[1] = GameObject.Find("Circle2");
            circle_array[2] = GameObject.Find("Circle3");
            circle_array[3] = GameObject.Find("Circle4");
            circle_array[4] = GameObject.Find("Circle5");

            // Twenty-one layers, Layer1 to Layer21, for views 0 to 20.
            Layer_array = new GameObject[21];
            for (int i = 0; i < Layer_array.Length; i++)
            {
                Layer_array[i] = GameObject.Find("Layer" + (i + 1));
            }

            page1_inventory = GameObject.Find("page1_inventory");
            page2_inventory = GameObject.Find("page2_inventory");
            key1_inventory = GameObject.Find("key1_inventory");
            key2_inventory = GameObject.Find("key2_inventory");
            Drum = GameObject.Find("Drum");
            Sari = GameObject.Find("Sari");
            Chest = GameObject.Find("Chest");
            Door = GameObject.Find("Door");
            Key = GameObject.Find("Key");
            Bucket = GameObject.Find("Bucket");
            key_gold = GameObject.Find("key_gold");
            page = GameObject.Find("page");

        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
    void delegate_management()
    {
        try
        {
            // Reopens the furthest drum view; with drum_depth 0 it shows view 1.
            Drum.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
            {
                current = depth_obj.drum_depth + 1;
                SetSprite();
            };

            // Views 1 to 6 each step forward by one; temp gives every handler its own copy of the
            // index instead of the loop's final value. Example: clicking view 3 shows view 4 and
            // stores drum_depth 3, so the drum later reopens view 4.
            for (int i = 1; i < 7; i++)
            {
                int temp = i;
                Layer_array[temp].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
                {
                    current = temp + 1;
                    depth_obj.drum_depth = temp;
                    SetSprite();
                    // The last step, from view 6 to 7, puts page1 into the inventory.
                    if (temp == 6)
                    {
                        page1_inventory.GetComponent<SpriteRenderer>().enabled = true;
                        page1_inventory.AddComponent<SelectObjects>();
                        page1_inventory.GetComponent<SelectObjects>().SelectAnimation();
                    }
                };
            }

            Key.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
            {
                current = 16;
                SetSprite();
            };

            // Shows view 8 until view 8 has been clicked, then view 9.
            Bucket.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
            {
                current = depth_obj.bucket_depth + 8;
                SetSprite();
            };

            Layer_array[8].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
            {
                depth_obj.bucket_depth = 1;
                current = depth_obj.bucket_depth + 8;
                page2_inventory.GetComponent<SpriteRenderer>().enabled = true;
                page2_inventory.AddComponent<SelectObjects>();
                page2_inventory.GetComponent<SelectObjects>().SelectAnimation();
                SetSprite();
            };

            // Opens view 17 with fresh random rings, or view 18 once open() has set key_depth to
            // 1.
            Layer_array[16].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
            {
                current = 17 + depth_obj.key_depth;
                SetSprite();
            };

            Layer_array[17].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
            {
                current = 18;
                SetSprite();
            };

            // Taking the revealed gold key hides it and puts key1 into the inventory.
            key_gold.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
            {
                Debug.Log("key taken");
                key_gold.SetActive(false);
                key1_inventory.GetComponent<SpriteRenderer>().enabled = true;
                key1_inventory.AddComponent<SelectObjects>();
                key1_inventory.GetComponent<SelectObjects>().SelectAnimation();
            };

            Chest.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
            {
                current = 10 + depth_obj.chest_depth;
                SetSprite();
            };

            // Creates any missing boxes in a row from x = -2.9 to 3.3, 1.55 apart; boxes that
            // still exist are kept, so a second visit adds no duplicates.
            Layer_array[10].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
            {
                current = 11;
                for (int i = 0; i < 5; i++)
                {
                    if (box_array[i] == null)
                    {
                        box_array[i] = Instantiate(Box, new Vector3(i * 1.55f - 2.9f, 0.13f, 2.07f), new Quaternion(0, 180, 0, 0)) as GameObject;
                    }
                }
                SetSprite();
            };

            // The skull3 flag is stored in PlayerPrefs, so the skull effect plays only the first
            // time across sessions.
            Layer_array[12].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
            {
                depth_obj.chest_depth = 3;
                current = 10 + depth_obj.chest_depth;
                if (PlayerPrefs.GetInt("skull3") != 1)
                {
                    PlayerPrefs.SetInt("skull3", 1);
                    Skull_bg.GetComponent<Skull_Script>().Skull_effect();
                }
                SetSprite();
            };
            // The click target is the first child of layer 13; it is hidden once taken, so key2
            // can be picked up only once.
            Layer_array[13].transform.GetChild(0).gameObject.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
            {
                depth_obj.chest_depth = 4;
                current = 10 + depth_obj.chest_depth;
                Layer_array[13].transform.GetChild(0).gameObject.SetActive(false);
                key2_inventory.GetComponent<SpriteRenderer>().enabled = true;
                key2_inventory.AddComponent<SelectObjects>();
                key2_inventory.GetComponent<SelectObjects>().SelectAnimation();
                SetSprite();
            };

            Door.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
            {
                current = 19;
                SetSprite();
            };

            // The door opens only with key0 selected; otherwise the click just redraws view 19.
            // key2_inventory is the object the merge renamed key0, so the used key leaves the
            // inventory.
            Layer_array[19].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
            {
                if (key_selected)
                {
                    current = 20;
                    Destroy(key2_inventory);
                }
                SetSprite();
            };

            Sari.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
            {
                current = 15;
                SetSprite();
            };

            // Clicking the page overlay closes it and clears the slot selection.
            page.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate ()
            {
                page.SetActive(false);
                set_circle();
            };
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
    /// <summary>
    /// Waits 2 seconds, then checks the rings again, so turning a ring during the wait cancels the
    /// opening. circular stays true on success, and is reset only on failure so Update can try
    /// again.
    /// </summary>
    IEnumerator open()
    {
        circular = true;
        Debug.Log("Here");
        yield return new WaitForSeconds(2);
        if (Layer_array[18].transform.FindChild("1").eulerAngles.z == 0 && Layer_array[18].transform.FindChild("2").eulerAngles.z == 0)
        {
            Layer_array[18].transform.FindChild("3").gameObject.SetActive(false);
            Layer_array[18].transform.FindChild("1").gameObject.SetActive(false);
            Layer_array[18].transform.FindChild("2").gameObject.SetActive(false);
            key_gold.SetActive(true);
            // key_depth 1 sends the view 16 handler straight to view 18.
            depth_obj.key_depth = 1;
        }
        else
        {
            circular = false;
        }
    }
    /// <summary>
    /// The destroyed boxes then compare equal to null in Unity, so a later entry to view 11 creates
    /// a new set.
    /// </summary>
    public void destroy_box()
    {
        for (int i = 0; i < 5; i++)
        {
            Destroy(box_array[i]);
        }
    }
    /// <summary>
    /// Waits one frame, then goes to view 13 if skull3 was already collected, skipping view 12
    /// whose click awards it, and to view 12 otherwise.
    /// </summary>
    IEnumerator box()
    {
        yield return 0;
        if (PlayerPrefs.GetInt("skull3") == 1)
        {
            current = 13;
            depth_obj.chest_depth = 3;
        }
        else
        {
            current = 12;
            depth_obj.chest_depth = 2;
        }
        destroy_box();
        SetSprite();
    }

    IEnumerator Level_clear()
    {

        // Reports the level time and the clear event before the two-second pause.
        GA.API.Design.NewEvent("Level_7_Time", levelTime);
        GA.API.Design.NewEvent("Level_7_Clear");
        Debug.Log("Check Level 7 clear");

        yield return new WaitForSeconds(2);
        PlayerPrefs.SetInt("curr_level", 8);
        Home.level_clear = true;
        Home.curr_level = 8;
        // Raises max_level only when it was 7, so a higher stored value is left as it is.
        if (PlayerPrefs.GetInt("max_level") == 7)
        {
            PlayerPrefs.SetInt("max_level", 8);
        }
        // Shows a cached interstitial if one is ready; otherwise requests one for a later time
        // without waiting for it.
        if (Chartboost.hasInterstitial(location))
        {
            Chartboost.showInterstitial(location);
        }
        else
        {
            Chartboost.cacheInterstitial(location);
        }
        Application.LoadLevel("Level_Screen");
    }
    CBLocation location = CBLocation.LevelComplete;
}
