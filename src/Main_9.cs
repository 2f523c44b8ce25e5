/*
 * Runs a level-nine escape room made of fifteen layers, with four puzzles between them. The static
 * `current` indexes Layer_array, and SetSprite hides every layer and shows that one. Start finds
 * every object by name, randomly rotates the paintings, shows layer 0 and attaches click handlers.
 * Clicks and solved-puzzle coroutines then move `current` forward and store progress under the
 * PlayerPrefs key "puzzle". Doors open only while the circle holding the key or the gold is
 * highlighted. Reaching index 14 runs Level_clear, which saves the level progress, handles the
 * Chartboost interstitial and returns to Level_Screen.
 */
using System;
using UnityEngine;
using System.Collections;
using ChartboostSDK;

public class Main_9 : MonoBehaviour
{
    //Object Declaration
    GameObject Paintings_parent;
    /// <summary>
    /// Seven blocks, block1 to block7. puzzle3_solved checks their x positions and kinematic_manage
    /// lets only one of them move.
    /// </summary>
    GameObject[] unblock_me;
    /// <summary>
    /// A 4x4 grid found by the names "00" to "33". Each cell's sprite, box0 or box1, is its on/off
    /// state.
    /// </summary>
    GameObject[,] box_array;
    GameObject image_box, Door, golden, Table, Door_4;
    /// <summary>
    /// The five circles Circle1 to Circle5. Circle_Hover highlights one of them, and its first
    /// child decides key_selected and gold_selected.
    /// </summary>
    public GameObject[] circle_array;
    /// <summary>
    /// Layer1 to Layer15 stored at indices 0 to 14, so `current` 0 shows Layer1.
    /// </summary>
    GameObject[] Layer_array;
    
    //Alphabet GameObject Properties...
    GameObject[] Letters_array;
    /// <summary>
    /// These are captured in Assignment, so a letter taken back out of its slot returns to where it
    /// started.
    /// </summary>
    Vector3[] letter_start_pos;
    Quaternion[] letter_rotation;
    /// <summary>
    /// Set only while the highlighted circle's first child is named with "key" or "golden".
    /// set_circle clears both, and they gate the Door and Door_4 handlers.
    /// </summary>
    bool key_selected;
    bool gold_selected;

    //Sprite Declaration
    public static int current;
    Sprite Circle_sprite, Circle_active, box0, box1;
    GameObject g;
    /// <summary>
    /// Accumulated every frame by Update and sent out when the level is cleared.
    /// </summary>
    float levelTime = 0;
    CBLocation location = CBLocation.LevelComplete;

    void Start()
    {
        // A static field keeps its value across scene loads, so it is reset to the first scene on
        // every start.
        current = 0;
        Circle_sprite = Resources.Load<Sprite>("Circle");
        Circle_active = Resources.Load<Sprite>("Circle_active");
        box0 = Resources.Load<Sprite>("Level9/box0");
        box1 = Resources.Load<Sprite>("Level9/box1");
        // do not remove this..!
        Assignment();
        // These three calls read the arrays that Assignment fills. Because GameObject.Find returns
        // only active objects, the search must also happen before SetSprite deactivates the
        // layers.
        Random_image_management();
        SetSprite();
        delegate_management();
        
        //Game Sound ...
        GameObject.Find("Sound_bg").GetComponent<AudioSource>().mute = false;
    }

    void Update()
    {
        levelTime += Time.deltaTime;
    }

    //Rotationn of Paintings randomly...
    void Random_image_management()
    {
        for (int i = 0; i < Paintings_parent.transform.childCount; i++)
        {
            // The child named "glass" is never rotated, so it keeps its starting angle.
            if (Paintings_parent.transform.GetChild(i).gameObject.name != "glass")
            {
                // The integer Random.Range excludes its upper bound, which gives 0 to 3 quarter
                // turns: 0, 90, 180 or 270 degrees.
                Paintings_parent.transform.GetChild(i).gameObject.transform.localRotation = Quaternion.Euler(0, 0, (90 * UnityEngine.Random.Range(0, 4)));
            }
        }
    }
    public void SetSprite()
    {
        try
        {
            // In scenes 0 and 1 the paintings are detached here and reattached below the layer
            // being shown. In any other scene they stay under the layer that held them last, and
            // they are hidden along with it.
            if (current == 0 || current == 1)
                Paintings_parent.transform.parent = null;
            Disable_All_Sprite();
            // `current` must be 0 to 14. An index out of range, or a layer that was not found,
            // throws and is reported by the catch.
            Layer_array[current].SetActive(true);
            if (current == 0) // First Scene Selection
            {
                // The overview scene shows the paintings at natural size with their colliders off,
                // so its children take no clicks there.
                Paintings_parent.transform.parent = Layer_array[0].transform;
                Paintings_parent.transform.localScale = Vector3.one;
                Paintings_parent.transform.localPosition = Vector3.zero;
                for(int i = 0;i< Paintings_parent.transform.childCount;i++)
                {
                    if (Paintings_parent.transform.GetChild(i).gameObject.GetComponent<BoxCollider2D>() != null)
                        Paintings_parent.transform.GetChild(i).gameObject.GetComponent<BoxCollider2D>().enabled = false;

                }
            }
            else if (current == 1) // Second Painting Scene Selection
            {
                Paintings_parent.transform.parent = Layer_array[1].transform;
                // The close-up enlarges the same paintings 3.7 times and turns their colliders on
                // so they can be clicked.
                Paintings_parent.transform.localScale = 3.7f * Vector3.one;
                Paintings_parent.transform.localPosition = new Vector3(10.6f, -3.75f, 0);
                for (int i = 0; i < Paintings_parent.transform.childCount; i++)
                {
                    if (Paintings_parent.transform.GetChild(i).gameObject.GetComponent<BoxCollider2D>() != null)
                        Paintings_parent.transform.GetChild(i).gameObject.GetComponent<BoxCollider2D>().enabled = true;

                }
            }
            // This is checked separately from the two branches above. It starts the level-complete
            // sequence.
            if (current == 14) // success scene
            {
                StartCoroutine(Level_clear());
            }

        }
        catch (Exception e)
        {
            ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
        }
    }
    void Disable_All_Sprite()
    {
        // Null entries, which are layers not found by Assignment, are skipped.
        for (int i = 0; i < Layer_array.Length; i++)
        {
            if (Layer_array[i] != null)
                Layer_array[i].SetActive(false);
        }
    }

    /// <summary>
    /// `no` is a 1-based number in text, so "3" selects circle_array[2]. All circles are cleared
    /// first, which means at most one stays highlighted; with enable false the call only clears
    /// them. A circle without a child, or text that does not parse, throws into the catch.
    /// </summary>
    public void Circle_Hover(string no, bool enable)
    {
        try
        {
            set_circle();
            if (enable) // If Mouse hover on Sprite
            {
                circle_array[int.Parse(no) - 1].GetComponent<SpriteRenderer>().sprite = Circle_active;
                if (circle_array[int.Parse(no) - 1].transform.GetChild(0).name.Contains("key"))
                {
                    key_selected = true;
                }
                if (circle_array[int.Parse(no) - 1].transform.GetChild(0).name.Contains("golden"))
                {
                    gold_selected = true;
                }
            }
        }
        catch (Exception e)
        {
            ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
        }
    }

    void set_circle()
    {
        try
        {
            // Resets every circle to the plain sprite and drops both selections, so the flags
            // always match what is on screen.
            for (int i = 0; i < circle_array.Length; i++)
            {
                circle_array[i].GetComponent<SpriteRenderer>().sprite = Circle_sprite;
            }
            key_selected = false;
            gold_selected = false;
        }
        catch (Exception e)
        {
            ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
        }
    }


    //Function to attach Objct functions with their respective onClick events...
    void delegate_management()
    {
        // The handlers are added with +=, so each extra call to this method would make every click
        // run twice. Start calls it once.
        try
        {
            // To Get Into First Painting
            image_box.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate
            {
                current = 1;
                SetSprite();
            };
            // To Pickup the Key from Painting 1
            Layer_array[2].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate
            {
                // The key is the first child of Layer3. Having a SelectObjects component marks it
                // as picked up, so later clicks do nothing; the layer's collider is also turned
                // off.
                GameObject key = Layer_array[2].transform.GetChild(0).gameObject;
                if (key.GetComponent<SelectObjects>() == null)
                {
                    key.AddComponent<SelectObjects>();
                    key.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Key");
                    Layer_array[2].GetComponent<BoxCollider2D>().enabled = false;
                    key.GetComponent<SelectObjects>().SelectAnimation();
                }
            };
            // To Get Into Second Level
            Door.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate
            {
                // The door opens only while the key's circle is highlighted. It records puzzle
                // progress 1, destroys the object named "key" and clears the circles.
                if (key_selected)
                {
                    current = 3;
                    SetSprite();
                    PlayerPrefs.SetInt("puzzle", 1);
                    Destroy(GameObject.Find("key"));
                    set_circle();
                }
            };
            // Coming to Paintings page
            Layer_array[3].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate
            {
                current = 4;
                SetSprite();
            };

            // To Get into Table
            Layer_array[4].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate
            {
                current = 6;
                SetSprite();
            };

            Table.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate
            {
                current = 5;
                SetSprite();
            };

            Layer_array[7].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate
            {
                current = 8;
                SetSprite();
            };

            //Picup all the alphabets ...
            for (int i = 0; i < Letters_array.Length; i++)
            {
                // A per-iteration copy, so each handler refers to its own letter.
                int no = i;
                Letters_array[i].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate
                {
                    // A parent name without "obj" means the letter is loose, so its Alphabets
                    // component handles the click. Otherwise the letter sits in a slot and is put
                    // back under Layer6 at its saved position and rotation.
                    if (!Letters_array[no].transform.parent.gameObject.name.Contains("obj"))
                    {
                        Letters_array[no].GetComponent<Alphabets>().Circle_Sorting();
                        
                    }
                    else
                    {
                        Letters_array[no].transform.parent = Layer_array[5].transform;
                        Letters_array[no].transform.position = letter_start_pos[no];
                        Letters_array[no].transform.rotation = letter_rotation[no];
                    }
                    // Runs after either branch, so placing or removing a letter re-evaluates the
                    // puzzle.
                    alphabet_check();
                };
            }
            // comming to coin box
            Layer_array[8].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate
            {
                current = 9;
                SetSprite();
            };

            //close the box page
            Layer_array[10].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate
            {
                current = 11;
                SetSprite();
            };

            //comming to puzzle 4
            Layer_array[11].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate
            {
                current = 12;
                SetSprite();
            };

            //flipping the boxes and their neighbours
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    // Per-iteration copies of the row and column for the closure.
                    int no = i;
                    int no1 = j;
                    box_array[no, no1].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate
                    {
                        // Any sprite other than box0 becomes box0, so the clicked cell and each
                        // neighbour simply toggle.
                        if (box_array[no, no1].GetComponent<SpriteRenderer>().sprite == box0)
                        {
                            box_array[no, no1].GetComponent<SpriteRenderer>().sprite = box1;
                        }
                        else
                        {
                            box_array[no, no1].GetComponent<SpriteRenderer>().sprite = box0;
                        }
                        // The edge checks skip neighbours outside the grid. Clicking (0,0) toggles
                        // (0,0), (1,0) and (0,1); clicking (1,1) toggles five cells.
                        if (no > 0)
                        {
                            if (box_array[no-1, no1].GetComponent<SpriteRenderer>().sprite == box0)
                            {
                                box_array[no - 1, no1].GetComponent<SpriteRenderer>().sprite = box1;
                            }
                            else
                            {
                                box_array[no - 1, no1].GetComponent<SpriteRenderer>().sprite = box0;
                            }
                        }
                        if (no < 3)
                        {
                            if (box_array[no + 1, no1].GetComponent<SpriteRenderer>().sprite == box0)
                            {
                                box_array[no + 1, no1].GetComponent<SpriteRenderer>().sprite = box1;
                            }
                            else
                            {
                                box_array[no + 1, no1].GetComponent<SpriteRenderer>().sprite = box0;
                            }
                        }
                        if (no1 > 0)
                        {
                            if (box_array[no, no1 - 1].GetComponent<SpriteRenderer>().sprite == box0)
                            {
                                box_array[no, no1-1].GetComponent<SpriteRenderer>().sprite = box1;
                            }
                            else
                            {
                                box_array[no, no1-1].GetComponent<SpriteRenderer>().sprite = box0;
                            }
                        }
                        if (no1 < 3)
                        {
                            if (box_array[no, no1 + 1].GetComponent<SpriteRenderer>().sprite == box0)
                            {
                                box_array[no, no1 + 1].GetComponent<SpriteRenderer>().sprite = box1;
                            }
                            else
                            {
                                box_array[no, no1 + 1].GetComponent<SpriteRenderer>().sprite = box0;
                            }
                        }
                        box_check();
                    };
                }
            }

            // Layer14 holds the gold.
            Layer_array[13].GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate
            {
                // As with the key, the SelectObjects check stops the gold from being picked up twice.
                if (golden.GetComponent<SelectObjects>() == null)
                {
                    golden.AddComponent<SelectObjects>();
                    golden.GetComponent<SelectObjects>().SelectAnimation();
                }
            };

            Door_4.GetComponent<Object_Listener>().OnObjectOnMouseUpAsButton += delegate
            {
                // Like the first door, this one needs the gold's circle highlighted. It then shows
                // the success scene and removes the gold.
                if (gold_selected)
                {
                    current = 14;
                    SetSprite();
                    Destroy(golden);
                    set_circle();
                }
            };
        }
        catch (Exception e)
        {
            ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
        }
    }

    void Assignment()
    {
        try
        {
            circle_array = new GameObject[5];
            // Circle_Hover's 1-based numbers map onto these: "1" is Circle1 at index 0.
            circle_array[0] = GameObject.Find("Circle1");
            circle_array[1] = GameObject.Find("Circle2");
            circle_array[2] = GameObject.Find("Circle3");
            circle_array[3] = GameObject.Find("Circle4");
            circle_array[4] = GameObject.Find("Circle5");

            Layer_array = new GameObject[15];
            box_array = new GameObject[4, 4];
            for (int i = 0; i < Layer_array.Length; i++)
            {
                Layer_array[i] = GameObject.Find("Layer" + (i + 1));
            }
            unblock_me = new GameObject[7];
            for (int i = 0; i < unblock_me.Length; i++)
            {
                unblock_me[i] = GameObject.Find("block" + (i + 1));
            }
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    // The leading empty string forces text joining, so i=2 and j=3 give "23"
                    // rather than 5.
                    box_array[i, j] = GameObject.Find("" + i + "" + j);
                }
            }
            Letters_array = new GameObject[10];
            letter_start_pos = new Vector3[10];
            letter_rotation = new Quaternion[10];
            for (int i = 0; i < Letters_array.Length; i++)
            {
                // Letters 0 to 8 are found as "1" to "9", and the tenth letter as "X".
                if (i == 9)
                    Letters_array[i] =  GameObject.Find("X");
                else 
                    Letters_array[i] = GameObject.Find((i+1) + "");

                // A letter that was not found throws here, and the catch then skips every lookup
                // after it, including Paintings_parent.
                letter_start_pos[i] = Letters_array[i].transform.position;
                letter_rotation[i] = Letters_array[i].transform.rotation;
            }

            // Gameobject finding
            Paintings_parent = GameObject.Find("Paintings_parent");
            image_box = GameObject.Find("image_box");
            Door = GameObject.Find("Door");
            golden = GameObject.Find("golden");
            Table = GameObject.Find("Table");
            Door_4 = GameObject.Find("Door_4");


        }
        catch (Exception e)
        {
            ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
        }

    }


    /// Puzzle I Image Rotating Management...
    public void image_rotation_check()
    {
        try
        {
            int count = 0;
            // Counts the leading run of children whose angle, truncated to an int, is 0. The first
            // turned child ends the count, and the puzzle counts as solved only when the run is
            // exactly 17.
            for (int i = 0; i < Paintings_parent.transform.childCount; i++)
            {
                if ((int)Paintings_parent.transform.GetChild(i).gameObject.transform.localEulerAngles.z == 0)
                {
                    count++;
                }
                else
                    break;
            }

            Debug.Log(count);
            if (count == 17)
                StartCoroutine(puzzle1_solved());
        }
        catch (Exception e)
        {
            ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
        }
    }

    /// Puzzle II Aphabets Searches Management...
    public void alphabet_check()
    {
        try
        {
            int count = 0;
            // Letter i counts when its parent is named "(i+1)_obj", so the first letter needs
            // "1_obj" and "X" needs "10_obj". The run stops at the first letter out of place, and
            // exactly 7 triggers the solve.
            for (int i = 0; i < Letters_array.Length; i++)
            {
                if (Letters_array[i].transform.parent.gameObject.name == (i + 1) + "_obj")
                {
                    count++;
                }
                else
                    break;
            }
            Debug.Log(count);
            if (count == 7)
                StartCoroutine(puzzle2_solved());
        }
        catch (Exception e)
        {
            ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
        }
    }

    /// Puzzle III Unblock Me Check Management...
    public void block_check()
    {
        // Each call made while scene 9 is shown starts another delayed check.
        if (current == 9)
        {
            StartCoroutine(puzzle3_solved());
        }
    }

    /// Puzzle IV Box Pulling Game Management...
    void box_check()
    {
        int count = 0;
        // The break only ends the current row. Still, the count reaches 16 only when every box
        // shows box1.
        for (int i=0;i<4;i++)
        {
            for (int j=0;j<4;j++)
            {
                if (box_array[i, j].GetComponent<SpriteRenderer>().sprite == box1)
                {
                    count++;
                }
                else
                    break;
            }
        }
        if (count == 16)
            StartCoroutine(puzzle4_solved());
    }

    IEnumerator puzzle1_solved()
    {
        // Each solved puzzle waits one second so the final move stays visible before the scene
        // changes.
        yield return new WaitForSeconds(1.0f);
        current = 2;
        SetSprite();
    }

    IEnumerator puzzle2_solved()
    {
        yield return new WaitForSeconds(1.0f);
        current = 7;
        SetSprite();
        // Stores 2 under "puzzle". The later puzzles store 3 and 4, and the first door stores 1.
        PlayerPrefs.SetInt("puzzle", 2);
    }
    
    IEnumerator puzzle3_solved()
    {
        Debug.Log("DFsdf");
        yield return new WaitForSeconds(5.0f);
        // After five seconds, every block must lie outside its x range: blocks 1 to 6 outside -2.0
        // to -0.23, and block 7 outside -2.0 to 0.29.
        int count = 0;
        for (int i=0;i<unblock_me.Length ; i++)
        {
            if (i < 6)
            {
                if(unblock_me[i].transform.position.x < -2.0f || unblock_me[i].transform.position.x > -0.23f)
                {
                    count++;
                }
            } else
            {
                if(unblock_me[i].transform.position.x < -2.0f || unblock_me[i].transform.position.x > 0.29f)
                {
                    count++;
                }
            }

        }
        if(count == unblock_me.Length)
        {
            // This is re-checked because the scene may have changed during the wait.
            if (current == 9)
            {
                current = 10;
                SetSprite();
                PlayerPrefs.SetInt("puzzle", 3);
            }
        }
    }

    IEnumerator puzzle4_solved()
    {
        yield return new WaitForSeconds(1.0f);
        current = 13;
        SetSprite();
        PlayerPrefs.SetInt("puzzle", 4);
    }

    public void kinematic_manage(int no)
    {
        try
        {
            // Every block is frozen, and then only the chosen 1-based block is freed. For example,
            // no=3 frees unblock_me[2], so physics moves just that one.
            for (int i = 0; i < unblock_me.Length; i++)
            {
                unblock_me[i].GetComponent<Rigidbody2D>().isKinematic = true;
            }
            unblock_me[no - 1].GetComponent<Rigidbody2D>().isKinematic = false;
        }
        catch (Exception e)
        {
            ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
        }

    }

    IEnumerator Level_clear()
    {
        // Passes the elapsed levelTime and a clear event name to GA.API.Design.NewEvent.
        GA.API.Design.NewEvent("Level_9_Time", levelTime);
        GA.API.Design.NewEvent("Level_9_Clear");
        Debug.Log("Check Level 9 clear");
        yield return new WaitForSeconds(2.0f);
        PlayerPrefs.SetInt("curr_level", 10);
        Home.level_clear = true;
		Home.curr_level = 10;
        // max_level is raised only from exactly 9, so replaying level nine never lowers a higher
        // value.
        if (PlayerPrefs.GetInt("max_level") == 9)
        {
            PlayerPrefs.SetInt("max_level", 10);
        }
        
        // Shows a cached Chartboost interstitial if there is one; otherwise it requests one for a
        // later time. The level screen loads in both cases.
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
}
