/*
 * Handles props that the Player hits, based on this object's tag. A barrel counts one hit on first
 * contact and blows up later. Cars and containers need three hits spaced at least 3 seconds apart.
 * Environment props are only pushed. Each destroyed barrel, car or container adds to
 * GameConstants.hitCount, then shows its explosion effect, turns gravity back on with a heavier
 * mass, and after a delay plays the sound and deactivates.
 */
using UnityEngine;

public class barrelHit : MonoBehaviour 
{
	public GamePlayManager gpm;
	private bool oneTimeCheck;
	public GameObject barrelBoom,carBoom;
	public AudioSource explode;
	private int totalCount;
	public bool attackCheck;

	// Use this for Initialization
	void Start () 
	{
	}
		
	void Update () 
	{
	}


	public void barrelDestroying()
	{
		gameObject.GetComponent<Rigidbody> ().useGravity = true;
		gameObject.GetComponent<Rigidbody> ().mass = 30f;
		barrelBoom.SetActive (true);
		Invoke ("destroyed", 4f);
	}

	public void carDestroying()
	{
		gameObject.GetComponent<Rigidbody> ().useGravity = true;
		gameObject.GetComponent<Rigidbody> ().mass = 30f;
		carBoom.SetActive (true);
		Invoke ("destroyed", 3f);
	}

	public void destroyed()
	{
		explode.Play ();
		gameObject.SetActive (false);
	}

	public void OnCollisionEnter(Collision collision)
	{
		if (gameObject.tag == "barrel" && collision.gameObject.tag =="Player") 
		{
			gameObject.GetComponent<Rigidbody> ().useGravity = false;
			// Turning gravity off and adding an impulse of 100 on x and z sends the barrel
			// sliding; barrelDestroying turns gravity back on 3 seconds later.
			gameObject.GetComponent<Rigidbody> ().AddForce (100f, 0, 100f, ForceMode.Impulse);
			// oneTimeCheck stops repeated contacts from counting the barrel or scheduling its
			// destruction twice.
			if (!oneTimeCheck) {
				GameConstants.hitCount++;
				oneTimeCheck = true;
				Invoke ("barrelDestroying", 3f);
				Debug.Log ("hit" + GameConstants.hitCount);
			}
		} 
		if (gameObject.tag == "car" && collision.gameObject.tag =="Player"&& !attackCheck) 
			{
			// Example: hits at 0, 1 and 3.5 seconds make totalCount 2, because the hit at 1 second
			// comes while attackCheck is still set from the first hit.
			totalCount++;
			if (totalCount == 3 ) 
			{
				GameConstants.hitCount++;
				gameObject.GetComponent<Rigidbody> ().useGravity = false;
				// Clearing the tag stops this branch from matching again, so later hits neither
				// count nor reschedule destruction.
				gameObject.tag = "Untagged";
				Invoke ("carDestroying", 3f);
			} 
			Debug.Log ("hit" + GameConstants.hitCount);

			Invoke ("resumeAttack", 3f);
			attackCheck = true;
			} 
		if (gameObject.tag == "container" && collision.gameObject.tag =="Player" && !attackCheck) 
		{
			totalCount++;
			if (totalCount == 3 ) 
			{
				GameConstants.hitCount++;
				gameObject.GetComponent<Rigidbody> ().useGravity = false;
				gameObject.tag = "Untagged";
				// Containers reuse carDestroying, so they show carBoom and disappear 3 seconds
				// after the blast starts.
				Invoke ("carDestroying", 3f);
			}
			Debug.Log ("hit" + GameConstants.hitCount);

			Invoke ("resumeAttack", 3f);
			attackCheck = true;
		} 
		if (gameObject.tag == "environment" && collision.gameObject.tag =="Player") 
		{
			gameObject.GetComponent<Rigidbody> ().AddForce (20f, 4f, 20f, ForceMode.Impulse);
		}
	}

	public void resumeAttack()
	{
		attackCheck=false;
	}
}
