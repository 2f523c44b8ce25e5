/*
 * Drives the Main_3 puzzle on each click: the clicked object's name, or failing that the scene
 * number in Main_3.current, picks the next scene and sets progress flags on the main camera's
 * Main_3. Named objects are tested first in one if/else-if chain, so a named click never reaches
 * the scene-number branches. Those branches run only for objects whose name matches no branch, or
 * for a Bucket click once bucketTaken is set. Start looks up the item slots Circle1 to Circle5,
 * and they are searched when an item is used or placed. After the chain, Main_3 redraws with
 * SetSprite and refreshes with EnableDisable.
 */
using UnityEngine;

public class OnMouseUpEvent : MonoBehaviour {

	GameObject bucketHandle;
	GameObject bucket;

	/// <summary>
	/// Set to true in Start and never changed elsewhere in this class, so the slot test below
	/// depends only on the sprite name.
	/// </summary>
	bool once = false;

	public GameObject[] circle_array;
	// Use this for initialization
	void Start () {

		once = true;
		// GameObject.Find returns null for a missing or inactive object, and the loops below would
		// then throw into the catch.
		circle_array = new GameObject[5];
		circle_array [0] = GameObject.Find ("Circle1");
		circle_array [1] = GameObject.Find ("Circle2");
		circle_array [2] = GameObject.Find ("Circle3");
		circle_array [3] = GameObject.Find ("Circle4");
		circle_array [4] = GameObject.Find ("Circle5");
	}

    private void OnMouseUpAsButton() {       

        try
        {
            // Pot shapes selection
            if (this.gameObject.name == "Shapes_Pentagon")
            {
                // The pentagon places a shape only while one of the three shape flags is set.
                // Otherwise the click falls through to the scene-number tests below.
                if ((Camera.main.GetComponent<Main_3>().squareEnabled || Camera.main.GetComponent<Main_3>().circleEnabled || Camera.main.GetComponent<Main_3>().triangleEnabled))
                {

                    for (int i = 0; i < circle_array.Length; i++)
                    {
                        // Picks the first slot that shows the Circle_active sprite. The slot's
                        // first child is the item it holds, and the object with the same name
                        // under Layer_10 is that item's destination.
                        if (circle_array[i].GetComponent<SpriteRenderer>().sprite.name == "Circle_active" && once)
                        {
                            // SelectObjects translation and animation position

                            GameObject draggedObject = GameObject.Find("Layer_10").transform.FindChild(circle_array[i].transform.GetChild(0).name).gameObject;

                            // The item's collider is turned off so it cannot be clicked again
                            // while it moves or after it arrives.
                            circle_array[i].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;

                            circle_array[i].transform.GetChild(0).GetComponent<SelectObjects>().PlaceObject(draggedObject);

                            break;

                        }

                    }
                    // This path returns before SetSprite, so only EnableDisable runs after a shape
                    // is placed.
                    Camera.main.GetComponent<Main_3>().EnableDisable();
                    return;
                }
            }

            // Book selection
            if (this.gameObject.name == "Bed")
            {
                // Scene 2 starts the book clue. Once bookClueGot is set, the bed opens straight to
                // scene 3.
                if (!Camera.main.GetComponent<Main_3>().bookClueGot)
                {
                    Main_3.current = 2;
                }
                else
                {
                    Main_3.current = 3;
                }
            }

            // Drawer

            else if (this.gameObject.name == "Drawer")
            {
                if (!Camera.main.GetComponent<Main_3>().keyEventCompleted)
                {
                    Main_3.current = 18;
                }
                else
                {
                    Main_3.current = 19;
                }
            }

            // Barel

            else if (this.gameObject.name == "Barel_tabel")
            {
                if (!Camera.main.GetComponent<Main_3>().bucketTaken)
                    Main_3.current = 5;
                else
                    Main_3.current = 21;
            }

            // shield 
            else if (this.gameObject.name == "Shield")
            {
                // With the key taken the shield always shows 17. Before that it shows 16 until the
                // shield is lifted.
                if (!Camera.main.GetComponent<Main_3>().keyTaken)
                {
                    if (!Camera.main.GetComponent<Main_3>().shieldLifted)
                        Main_3.current = 16;
                    else
                        Main_3.current = 17;
                }
                else
                {
                    Main_3.current = 17;
                }
            }

            // Pot Selection

            else if (this.gameObject.name == "Pot")
            {
                // bucketHandleGot is tested before potCompleted: with the handle taken the scene
                // is 11, with the pot done but no handle it is 10, and otherwise it is 9.
                if (Camera.main.GetComponent<Main_3>().bucketHandleGot)
                {
                    Main_3.current = 11;
                }
                else
                {
                    if (Camera.main.GetComponent<Main_3>().potCompleted)
                        Main_3.current = 10;
                    else
                        Main_3.current = 9;
                }
            }

            // Bucket empty selection

            else if (this.gameObject.name == "Bucket_water")
            {
                Main_3.current = 14;
            }



            // Fire event

            else if (this.gameObject.name == "Fire")
            {
                if (!Camera.main.GetComponent<Main_3>().fireExtinguished)
                {
                    Main_3.current = 1;
                }
                else
                {
                    Main_3.current = 15;
                }
            }
            // Create Bucket
            else if (this.gameObject.name == "Bucket" && !Camera.main.GetComponent<Main_3>().bucketTaken)
            {
                // The scene shown before the bucket scenes is stored in the Back object's
                // Back_Level3.lastBucketScene. A Bucket click while bucketTaken is set skips this
                // branch and goes on to the scene-number tests.
                GameObject.Find("Back").GetComponent<Back_Level3>().lastBucketScene = Main_3.current;
                if (!Camera.main.GetComponent<Main_3>().bucketMade)
                {
                    Debug.Log("if");
                    Main_3.current = 12;
                }
                else
                {
                    Debug.Log("else");
                    Main_3.current = 13;
                }
            }

            else if (this.gameObject.name == "WholeBucket")
            {
                // The copy is renamed Bucket so that later lookups by that name, such as the
                // search in scene 14, can find it. It starts 3 units below the clicked object, and
                // SelectAnimation moves it into the first empty slot.
                bucket = Resources.Load("Level3/Bucket") as GameObject;

                GameObject temp = Object.Instantiate(bucket) as GameObject;

                temp.gameObject.name = "Bucket";
                temp.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y - 3.0f, 0.0f);

                temp.gameObject.transform.GetComponent<SelectObjects>().SelectAnimation();

                Camera.main.GetComponent<Main_3>().bucketTaken = true;
                Main_3.current = 0;
            }

            // Analyis Event clue
            else if (Main_3.current == 2)
            {
                // Scene 2 advances to 3. A click in scene 3 sets bookClueGot and shows 4, so later
                // Bed clicks open scene 3.
                Main_3.current = 3;
            }
            else if (Main_3.current == 3)
            {
                Camera.main.GetComponent<Main_3>().bookClueGot = true;
                Main_3.current = 4;
            }

            // Empty or full bucket event
            else if (Main_3.current == 5)
            {
                Main_3.current = 6;
            }

            // Generate water from waterfall event
            else if (Main_3.current == 6)
            {
                Main_3.current = 7;
            }
            // Pot Completed Handle part
            else if (Main_3.current == 8)
            {
                Main_3.current = 9;
            }
            // Pot Completed Negative Scene

            else if (Main_3.current == 10)
            {
                // In scene 10 the handle spawns 2 units above the clicked object and goes to a
                // free slot. bucketHandleGot then makes later Pot clicks show scene 11.
                bucketHandle = Resources.Load("Level3/BucketHandle") as GameObject;

                GameObject temp = Object.Instantiate(bucketHandle) as GameObject;

                temp.gameObject.name = "BucketHandle";
                temp.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 2.0f, 0.0f);

                temp.gameObject.transform.GetComponent<SelectObjects>().SelectAnimation();

                Camera.main.GetComponent<Main_3>().bucketHandleGot = true;
                Main_3.current = 11;
            }
            // Bucket make event
            else if (Main_3.current == 12 && Camera.main.GetComponent<Main_3>().bucketSelected)
            {
                // This needs bucketSelected. The first slot holding a child named BucketHandle
                // loses that child, and the scene moves to 13.
                Camera.main.GetComponent<Main_3>().bucketMade = true;
                // Destroy child from the circle

                for (int i = 0; i < circle_array.Length; i++)
                {
                    if (circle_array[i].transform.Find("BucketHandle") != null)
                    {
                        Debug.Log("found");
                        Destroy(circle_array[i].transform.Find("BucketHandle").gameObject);
                        break;
                    }
                }


                Main_3.current = 13;
            }
            // Lift Shield event
            else if (Main_3.current == 16)
            {
                Camera.main.GetComponent<Main_3>().shieldLifted = true;
                Main_3.current = 17;
            }
            // Get key event
            else if (Main_3.current == 18 && Camera.main.GetComponent<Main_3>().keySelected)
            {
                // This needs keySelected. The first Key found in a slot is destroyed, and the
                // scene moves to 19.
                Camera.main.GetComponent<Main_3>().keyEventCompleted = true;

                for (int i = 0; i < circle_array.Length; i++)
                {
                    if (circle_array[i].transform.Find("Key") != null)
                    {
                        Debug.Log("found key");
                        Destroy(circle_array[i].transform.Find("Key").gameObject);
                        break;
                    }
                }

                Main_3.current = 19;
            }
            // General Bucket Water event
            else if (Main_3.current == 14 && Camera.main.GetComponent<Main_3>().emptyBucketSelected && !Camera.main.GetComponent<Main_3>().bucketWaterGot)
            {
                Debug.Log("generated");

                // bucketWaterGot is set before the coroutine starts, so later clicks in scene 14
                // cannot pass this test again. GenerateBucket is started by name on Main_3, and
                // current is left unchanged here.
                Camera.main.GetComponent<Main_3>().bucketWaterGot = true;

                for (int i = 0; i < circle_array.Length; i++)
                {
                    if (circle_array[i].transform.Find("Bucket") != null)
                    {
                        Destroy(circle_array[i].transform.Find("Bucket").gameObject);
                        break;
                    }
                }
                Camera.main.GetComponent<Main_3>().StartCoroutine("GenerateBucket");

            }// Fire extinguish Event
            else if (Main_3.current == 1 && Camera.main.GetComponent<Main_3>().bucketWaterSelected)
            {

                // This needs bucketWaterSelected. The BucketWithWater item leaves its slot, and
                // fireExtinguished makes later Fire clicks show scene 15.
                for (int i = 0; i < circle_array.Length; i++)
                {
                    if (circle_array[i].transform.Find("BucketWithWater") != null)
                    {
                        Destroy(circle_array[i].transform.Find("BucketWithWater").gameObject);
                        break;
                    }
                }

                Camera.main.GetComponent<Main_3>().fireExtinguished = true;
                Main_3.current = 15;
            }// Hint for what to do after the fire extinguished
            else if (Main_3.current == 15)
            {
                // Scene 15 leads on to the hint scene 24.
                Main_3.current = 24;
            }


            // Runs after every branch above, including clicks that matched nothing, so Main_3
            // redraws even when current did not change.
            Camera.main.GetComponent<Main_3>().SetSprite();

            Camera.main.GetComponent<Main_3>().EnableDisable();

        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
	}
}
