/*
 * Turns the clicked object into a digit counter that shows 1, 2, …, 9, 0 on successive clicks. At
 * start it loads two sets of ten digit sprites, and on each click it picks a set by the loaded
 * scene's name.
 */
using UnityEngine;

public class Increment_number : MonoBehaviour
{
	int clickCount = 0;
	Sprite[] number_sprite_level2 = new Sprite[10];
	Sprite[] number_sprite_level3 = new Sprite[10];

	void Start ()
	{
		for (int i =0; i<number_sprite_level2.Length; i++) {
			number_sprite_level2 [i] = Resources.Load<Sprite> ("Level2/Numbers/" + i);
		}
		for (int i =0; i<number_sprite_level3.Length; i++) {
			number_sprite_level3 [i] = Resources.Load<Sprite> ("Level3/Numbers/" + i);
		}
	}

	void OnMouseUpAsButton ()
	{
		if (Application.loadedLevelName == "Level_2" || Application.loadedLevelName == "Level_6") {
			clickCount++;
			// The modulo wraps the count, so the first click shows sprite 1 and the tenth shows
			// sprite 0. In any scene other than the three named, clicks change nothing.
			gameObject.GetComponent<SpriteRenderer> ().sprite = number_sprite_level2 [clickCount % 10];
		} else if (Application.loadedLevelName == "Level_3") {
			clickCount++;
			gameObject.GetComponent<SpriteRenderer> ().sprite = number_sprite_level3 [clickCount % 10];
		}
	}
}
