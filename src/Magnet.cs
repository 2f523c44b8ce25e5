/*
 * Lets the player drag a magnet until it comes within 0.5 units of a key. Capture then starts a
 * one-off coroutine that pulls the key in, swaps it for its inventory item and slides the magnet
 * away. The once flag ends dragging at the moment of capture, so the coroutine starts a single
 * time.
 */
using UnityEngine;
using System.Collections;

public class Magnet : MonoBehaviour
{
    public GameObject key_inventory;
    public GameObject key_fbx;
    bool once = false;
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    void OnMouseDrag()
    {
        try
        {
            if (!once)
            {
                Debug.Log(Vector3.Distance(transform.position, key_fbx.transform.position));
                // Uses the magnet's z distance from the camera as the depth, so the mouse maps
                // into the magnet's own plane; z is then restored exactly.
                Vector3 position = Camera.main.ScreenToWorldPoint(new
                     Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z));
                position.z = transform.position.z;
                transform.position = position;

                if (Vector3.Distance(transform.position, key_fbx.transform.position) < 0.5f)
                {
                    key_fbx.SetActive(true);
                    once = true;
                    key_fbx.SetActive(true);
                    // Parenting makes the key follow the magnet and lets the coroutine move it in
                    // the magnet's local space.
                    key_fbx.transform.parent = transform;
                    StartCoroutine(key_journey());
                }
            }
        }
        catch (System.Exception ex)
        {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
    IEnumerator key_journey()
    {
        //jump start
        float delta = 0;
        // delta grows by frame time, so this loop lasts about one second while the Lerp factor
        // rises toward 1.
        while (delta <= 1)
        {
            yield return 0;
            delta += Time.deltaTime;
            key_fbx.transform.localPosition = Vector3.Lerp(key_fbx.transform.localPosition, new Vector3(-0.4985205f, -0.2286783f, -0.3517445f), delta);
        }
        yield return new WaitForSeconds(.5f);
        //jump end

        key_inventory.transform.position = key_fbx.transform.position;
        Destroy(key_fbx);

        key_inventory.GetComponent<SpriteRenderer>().enabled = true;
        key_inventory.AddComponent<SelectObjects>();
        key_inventory.GetComponent<SelectObjects>().SelectAnimation();

        // delta carries over at about 1, and Lerp clamps its factor to 0 through 1, so delta-2
        // holds the magnet still until delta passes 2, then slides it toward x = 10 over about one
        // more second.
        while (delta <= 3)
        {
            yield return 0;
            delta += Time.deltaTime;
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(10, transform.position.y, transform.position.z), delta-2);
        }
        Destroy(gameObject);
    }

}
