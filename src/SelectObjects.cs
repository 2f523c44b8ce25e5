/*
 * Moves an item into the first empty slot among Circle1 to Circle5, or from a slot onto a
 * destination. SelectAnimation runs only once per object: it picks a slot with Circle_Sorting,
 * parents the item to it and starts a move and shrink that Update carries out. PlaceObject
 * reparents the item to a destination, moves it there in Update and records which pot shape was
 * placed. When the square, circle and triangle are all placed, the pot is marked complete and
 * Main_3's PotCompletedEvent starts.
 */
using UnityEngine;

public class SelectObjects : MonoBehaviour {

	float startAnimTime;

    float placeObjAnimTime;



	/// <summary>
	/// Index of the slot chosen by Circle_Sorting. When no slot is empty it keeps its previous
	/// value, which starts at 0.
	/// </summary>
	int min;

	bool startAnimation = false;
	/// <summary>
	/// Cleared by the first SelectAnimation, so later calls do nothing for this object.
	/// </summary>
	bool canAnimate = true;

    bool placeObjAnim = false;

	GameObject placeDestinationObj;

	public GameObject[] circle_array;



	// Use this for initialization
	void Awake () {

        try
        {
            circle_array = new GameObject[5];
            circle_array[0] = GameObject.Find("Circle1");
            circle_array[1] = GameObject.Find("Circle2");
            circle_array[2] = GameObject.Find("Circle3");
            circle_array[3] = GameObject.Find("Circle4");
            circle_array[4] = GameObject.Find("Circle5");

        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
	
	}
	
	// Update is called once per frame


	void Update () {
        try
        {
		if (startAnimation == true) {
			// The blend factor is the seconds since the start, so both lerps reach their targets
			// after one second. Starting each frame from the current position makes the move fast
			// at first and slow near the end.
			transform.position = Vector3.Lerp (transform.position, circle_array [min].transform.position, Time.time - startAnimTime);
            float scaleVal = 1.0f;
            float initialScaleVal = 2.0f;

            if (this.gameObject.name.Contains("painting"))
            {
                scaleVal = 0.5f;
                initialScaleVal = 0.8f;
            }
            // Scale goes from 2 to 1, or from 0.8 to 0.5 for names containing "painting". For
            // example, half a second in, a painting's scale is 0.65.
            transform.localScale = Vector3.Lerp(initialScaleVal * Vector3.one, scaleVal*Vector3.one, Time.time - startAnimTime);

            // The move ends once the x scale equals the target, which happens when the factor
            // reaches 1.
            if (transform.localScale.x == scaleVal)
            {
                startAnimation = false;
            }
		}


        if (placeObjAnim == true)
        {
            // The factor grows at twice the rate, so the move finishes after half a second.
            // placeObjAnim is not cleared, so every later frame keeps the object on the
            // destination's position.
            transform.position = Vector3.Lerp(transform.position, placeDestinationObj.transform.position, (Time.time - placeObjAnimTime)*2.0f);
            // Both ends are 1, so this holds the scale at 1 during placing.
            transform.localScale = Vector3.Lerp(1.0f * Vector3.one, 1.0f * Vector3.one, Time.time - placeObjAnimTime);
        }
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }

	}


    public void SelectAnimation()
    {

        try
        {
            if (canAnimate)
            {

                canAnimate = false;
                Circle_Sorting();
                // Parenting makes this slot's childCount nonzero, so Circle_Sorting skips the slot
                // for the next item.
                this.transform.parent = circle_array[min].transform;
                startAnimTime = Time.time;
                startAnimation = true;

                // The collider is disabled only in the scene named Level_3, so a collected item
                // cannot be clicked again there.
                if (Application.loadedLevelName == "Level_3")
                {
                    if (this.transform.GetComponent<BoxCollider2D>() != null)
                        this.transform.GetComponent<BoxCollider2D>().enabled = false;
                }
            }
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }

	void OnMouseUpAsButton()
	{
        try
        {
            // Picking up the Key also shows its sprite, hides Layer18 and sets keyTaken before the
            // key moves to a slot.
            if (this.transform.gameObject.name == "Key")
            {
                this.transform.GetComponent<SpriteRenderer>().enabled = true;

                GameObject.Find("Layer18").SetActive(false);

                Camera.main.GetComponent<Main_3>().keyTaken = true;

            }

            SelectAnimation();

        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
	}

	public void Circle_Sorting()
	{

        try
        {

            // Null slots are skipped. For example, with Circle1 holding an item and Circle2 empty,
            // min becomes 1.
            for (int i = 0; i < circle_array.Length; i++)
            {
                if (circle_array[i] != null)
                {
                    if (circle_array[i].transform.childCount == 0)
                    {
                        min = i;
                        break;
                    }
                }


            }

        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }


	}

    public void PlaceObject(GameObject destinationObj)
    {
        try
        {
            Debug.Log("placeObj called");
                placeDestinationObj = destinationObj;
                placeObjAnimTime = Time.time;
                placeObjAnim = true;

                this.transform.parent = null;
                this.transform.parent = placeDestinationObj.transform;


                // Only these three shape names set a done flag, so any other placed object leaves
                // the flags unchanged.
                if (this.gameObject.name == "Shapes_Square")
                {
                    Camera.main.GetComponent<Main_3>().squareDone = true;

                }
                else if (this.gameObject.name == "Shapes_Circle")
                {
                    Camera.main.GetComponent<Main_3>().circleDone = true;
                }
                else if (this.gameObject.name == "Shapes_Triangle")
                {
                    Camera.main.GetComponent<Main_3>().triangleDone = true;
                }





                // Checked after every placement, so the event starts when the last of the three
                // shapes lands, in any order. backEnabled is cleared first, and the coroutine runs
                // on this component.
                if (Camera.main.GetComponent<Main_3>().squareDone && Camera.main.GetComponent<Main_3>().circleDone && Camera.main.GetComponent<Main_3>().triangleDone)
                {
                    Camera.main.GetComponent<Main_3>().potCompleted = true;

                    GameObject.Find("Back").GetComponent<Back_Level3>().backEnabled = false;
                    // Pot completed Event
                    this.StartCoroutine(Camera.main.GetComponent<Main_3>().PotCompletedEvent());



                }

        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
}
