/*
 * Disables the assigned Animator when disableAnimator is called, which stops its animation
 * updates.
 */
using UnityEngine;

public class animDisable : MonoBehaviour
{
	public Animator anim;
	
	public void disableAnimator()
	{
		anim.enabled = false;
	}
}
