/*
 * Static view number that Back_level2 and Layer16 read and set.
 */
using UnityEngine;

public class Gameplay_2 : MonoBehaviour {
	public static int current;
}
