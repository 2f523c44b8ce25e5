/*
 * Each frame reads the Animator's base-layer state and, once per cycle, randomly sets one of two
 * triggers, or clears both, while in SmokeTrail1.
 */
using UnityEngine;

public class AnimationOnDoor : MonoBehaviour {
	
	private Animator Animator_Var = new Animator();
	private AnimatorStateInfo Animation_State;
	/// <summary>
	/// Limits the random choice to once per pass through SmokeTrail1; cleared after choosing, set
	/// again on reaching SmokeTrail4.
	/// </summary>
	private bool Continue_Start;
	
	
	void Start () {
		Animator_Var = GetComponent<Animator>();
		Animation_State = Animator_Var.GetCurrentAnimatorStateInfo(0);
		
		Continue_Start = true;
		
	}
	
	// Update is called once per frame
	void Update () {
		Animation_State = Animator_Var.GetCurrentAnimatorStateInfo(0);
		
		if(Animation_State.IsName("Base Layer.SmokeTrail1") && Continue_Start )
		{
			
			// The integer overload excludes the upper bound, so Option is 0, 1 or 2.
			int Option = Random.Range(0,3);
			
			
			if(Option == 0)
			Animator_Var.SetTrigger("FirstHalf");
			else if(Option == 1)
			Animator_Var.SetTrigger("SecondReverse");
			else
			{
				Animator_Var.ResetTrigger("FirstHalf");
				Animator_Var.ResetTrigger("SecondReverse");
			}
			
		
			Continue_Start = false;
		}
		
		else if(Animation_State.IsName("Base Layer.SmokeTrail4") && Continue_Start ==false)
		{
			Continue_Start = true;
			
		}
		
		else if(Animation_State.IsName("Base Layer.FirstHalf"))
		{
			Animator_Var.ResetTrigger("SecondReverse");
			
		}
		
		
		
		
	}
}
