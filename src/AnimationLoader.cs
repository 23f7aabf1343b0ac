/*
 * Plays animations on the legacy Animation component of gorilla and keeps two flags for other
 * scripts: isAttacking, and updateCheck, which is cleared while an attack or run plays and set
 * again by restore.
 */
using UnityEngine;

public class AnimationLoader : MonoBehaviour {

	public bool updateCheck=true;
	public GameObject 	gorilla,runbutton;
	public bool isAttacking;
	public bool ishowling;
	public GamePlayManager gpm;
	public bool isKinematicCheck;

	public void levelcomplete()
	{
		gpm.LevelComplete ();
	}
	public void attacking()
	{	
		isAttacking = true;
		updateCheck=false;
		gorilla.GetComponent<Animation>().Play ("Attack Boxing");
		// updateCheck returns to true 2.5 seconds later, but isAttacking stays true until
		// notAttacking is called.
		Invoke ("restore", 2.5f);
	}

	public void notAttacking()
	{
		isAttacking = false;

	}
	public void run()
	{
		updateCheck=false;
		gorilla.GetComponent<Animation>() ["Run"].speed=1.3f;
		gorilla.GetComponent<Animation>().Play ("Run");
	}
	public void idle()
	{
		gorilla.GetComponent<Animation>().Play ("Idle");
		restore();
	}
	public void restore()
	{
		updateCheck=true;
	}

	// Use this for initialization
	void Start () {
		
	}

}
