/*
 * Turns the animator's goBack bool on and off every time seconds, and sets goUp when the Player
 * enters a pole-tagged trigger.
 */
using UnityEngine;

public class AnimationSet : MonoBehaviour {

	public Animator animator;

	public float time=4f;

	
	// Use this for initialization
	void Start () {
		Invoke ("goBack", time);
	}

	public void OnTriggerEnter(Collider other)
	{
		Debug.Log ("Obstacles:OnTriggerEnter: other is: " + other.gameObject.name);
		if (gameObject.tag == "pole" && other.gameObject.tag == "Player") 
		{
			
			animator.SetBool ("goUp", true);
		}
	}

	public void goBack()
	{
		animator.SetBool ("goBack", true);
		// goBack and goBackAgain schedule each other, so once Start begins the cycle it keeps
		// running.
		Invoke ("goBackAgain", time);
	}
	public void goBackAgain()
	{
		animator.SetBool ("goBack", false);
		Invoke ("goBack", time);
	}
}
