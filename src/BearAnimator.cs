/*
 * Controls a bear enemy. Once targetWolf comes within maxRange, it chases it on the NavMesh, and
 * it switches to an attack animation while touching the Player. It dies when the shared
 * GameConstants hit counter reaches 6 through contacts made while the wolf's AnimationLoader
 * reports an attack. On death it completes level 2, or on level 8 it hides itself after the first
 * kill and completes the level after the second.
 */
using UnityEngine;

public class BearAnimator : MonoBehaviour 
{
	public GameObject targetWolf;
	public bool wolfDetected;
	public bool wolfClose;
	public GamePlayManager gpm;
	public float timeBetweenAttacks = 2.0f;
	public int attackDamage = 10;
	public float maxRange;
	public float distance;
	public bool onetime;
	public float timer;
	public bool oneTimeLevelCheck;
	public bool bearDead;

	// Use this for initialization
	void Start () 
	{
		
	}

	void OnCollisionEnter (Collision other)
	{
	if (other.gameObject.tag == "Player") 
		{
			gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().isStopped = true;
			gameObject.GetComponent<Animator> ().SetBool ("isRun", false);
			gameObject.GetComponent<Animator> ().SetBool ("isAttack", true);
			gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			if (timer >= timeBetweenAttacks) 
			{
			}
			Debug.Log ("ontrigger Enter Function");
		}
	}

	void OnCollisionStay (Collision other)
	{
		
		// This runs for any collider that stays in contact, not only the Player; hitonetime keeps
		// the count from rising again until it is set back to false.
		if (targetWolf.gameObject.GetComponentInParent<AnimationLoader> ().isAttacking) 
		{
			if (!GameConstants.hitonetime) 
			{
				GameConstants.hitCount++;
				GameConstants.hitonetime = true;
			}
			// This is an exact match, and the counter is reset to 0 here, so the bear dies on the
			// sixth counted hit.
			if (GameConstants.hitCount == 6) 
			{
				gameObject.GetComponent<Animator> ().SetBool ("isDead", true);
				GameConstants.hitCount = 0;
				bearDead = true;
				gameObject.GetComponent<Rigidbody> ().isKinematic = true;
				if (!oneTimeLevelCheck) 
				{	// to check bear dead
					if (GameConstants.activeLevel == 2) 
					{
						Invoke ("levelcomplete", 3f);
					} 
					// Level 8 needs two bear kills: the first sets firstObjectiveCleared and
					// deactivates this bear after 3 seconds, and the second completes the level.
					if (GameConstants.activeLevel == 8) 
					{
						if (GameConstants.firstObjectiveCleared) 
						{
							Invoke ("levelcomplete", 3f);
						} 
						else 
						{
							GameConstants.firstObjectiveCleared = true;
							Invoke ("dead", 3f);
						}
					}

					// This stops later contacts from scheduling levelcomplete or dead again.
					oneTimeLevelCheck = true;
				}
			}
		}

	}

	 void OnCollisionExit (Collision other) 
	{
		// A dead bear stays stopped and kinematic instead of going back to the chase.
		if (other.gameObject.tag == "Player" && !bearDead ) 
		{
			gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().isStopped = false;
			gameObject.GetComponent<Animator> ().SetBool ("isRun", true);
			gameObject.GetComponent<Animator> ().SetBool ("isAttack", false);
			gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		}
	}

	public void dead()
	{
		gameObject.SetActive(false);
	}

	public void levelcomplete()
	{
		gpm.LevelComplete ();
	}

	// Update is called once per frame
	void Update () 
	{

		timer+=Time.deltaTime;
		distance = Vector3.Distance(targetWolf.gameObject.transform.position, transform.position);

		// Detection is set after the chase code, so the chase starts on the frame after the wolf
		// comes in range, and wolfDetected is never cleared.
		if (wolfDetected)
		{
			gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().destination=targetWolf.gameObject.transform.position;
			// isRun is set only on the first chase frame, while the destination is refreshed every
			// frame.
			if (!onetime) 
			{
				gameObject.GetComponent<Animator> ().SetBool ("isRun", true);
				onetime = true;
			}

		} 
		if (distance < maxRange) 
		{
			wolfDetected = true;
		}
	}
}
