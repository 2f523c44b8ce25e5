using UnityEngine;

public class Home : MonoBehaviour {

	/// <summary>
	/// Set by each level's clear for the level screen: a level was just cleared, and which one comes next.
	/// </summary>
	public static bool level_clear;
	public static int curr_level;
}
