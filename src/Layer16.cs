/*
 * Spawns five copies of Box in a row and reads them as a five-digit number. Each box's sprite name
 * is parsed as one digit. Once Main_2.number_got is set, the number is checked against 11285. A
 * match destroys the boxes after a short wait and switches the shared view to 18.
 */
using UnityEngine;
using System.Collections;

public class Layer16 : MonoBehaviour {
	private int digit;
	public int sum;
	public GameObject Box;
	private GameObject[] box_array = new GameObject[5];
	/// <summary>
	/// Instantiate fills empty slots only while zoom is false, and the first box it creates sets
	/// zoom to true.
	/// </summary>
	public static bool zoom;
	private bool open;
	void Start () {
	}
	public void Instantiate(){
		try{
			if(!zoom){
				for(int i = 0 ; i < 5 ; i++){
					if(box_array[i] == null){	
						// Boxes sit 1.5 units apart at y -1: slot 0 at x -2.5 and slot 4 at x 3.5.
						box_array[i] = Instantiate(Box, new Vector3(i *1.5f - 2.5f, -1f, 0f),Quaternion.identity) as GameObject;
						zoom = true;
					}
				}
			}
		}
		catch(System.Exception e){
			ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
		}
	}
	void Update () {
		try{
			if(Camera.main.GetComponent<Main_2>().number_got && !open){
				digit = 0;
				sum = 0;
				for(int i = 0 ; i < 5 ; i++){
					if(box_array[i] != null){
						digit = int.Parse(box_array[i].GetComponent<SpriteRenderer>().sprite.name);
						// Slot i is weighted by 10^(4-i), so sprites named 1, 1, 2, 8, 5 sum to
						// 11285. An empty slot adds nothing, and a name that isn't a number throws
						// into the catch below.
						digit = digit * (int)Mathf.Pow(10 , 4 - i);
						sum = sum + digit;
					}
				}

				if(sum == 11285)
				{
					StartCoroutine(destroy());
				}
			}
			if(Back_level2.back_layer16){
				for(int i = 0 ; i < 5 ; i++){
					Destroy(box_array[i]);
				}
				open = false;
				Back_level2.back_layer16 =false;
			}
		}
		catch(System.Exception e){
			ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
		}
	}

	IEnumerator destroy(){
		// Set before the wait so that Update stops re-checking the sum and starting more
		// coroutines during the delay.
		open = true;
		yield return new WaitForSeconds(0.3f);
		for(int i = 0 ; i < 5 ; i++){
			Destroy(box_array[i]);
			Gameplay_2.current = 18;
			Camera.main.GetComponent<Main_2>().SetSprite();
		}
	}
}
