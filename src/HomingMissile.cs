/*
 * Flies a rigidbody missile toward the player and blows it up on contact. The first physics step
 * with no target or body looks up the GamePlayManager, aims at its player and schedules
 * self-destruction after ten seconds. Later steps push the missile forward at missileVelocity and
 * turn it toward the target by at most turn degrees. A hit on a "Player" or "Finish" tagged object
 * stops the smoke, removes missileMod, releases and plays the explosion, then destroys the missile
 * five seconds later, and a player hit also takes 5 from the health bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomingMissile : MonoBehaviour {
	public Rigidbody homingMissile;
	public float fuseDelay;
	public GameObject missileMod;
	public ParticleSystem SmokePrefab;
	public AudioClip missileClip;
	public GameObject explosion;
	public Transform target;
	public float missileVelocity = 100f;
	public float turn = 20f;
	public float missileRange = 100f;
	public GamePlayManager gpm;

	// Use this for initialization
	void Start () {

	}

	void FixedUpdate() {
		// Runs while references are unset; once target is assigned from gpm.player, later steps
		// take the else branch.
		if (target == null || homingMissile == null) {
			gpm = FindObjectOfType<GamePlayManager> ();
			homingMissile = GetComponent<Rigidbody> ();
			target = gpm.player.transform;
				var targetRotation = Quaternion.LookRotation (target.transform.position - transform.position);
				// RotateTowards caps each step's turn at turn degrees, so with turn 20 a 90-degree
				// correction needs five steps.
				homingMissile.MoveRotation(Quaternion.RotateTowards (transform.rotation, targetRotation, turn));
				Destroy (gameObject, 10f);
		} else { 
			homingMissile.velocity = transform.forward * missileVelocity;
			var targetRotation = Quaternion.LookRotation (target.transform.position - transform.position);
				homingMissile.MoveRotation (Quaternion.RotateTowards (transform.rotation, targetRotation, turn));
		}
	}

	public void Fire(){
		AudioSource.PlayClipAtPoint (missileClip, transform.position);
		float distance = missileRange;
		
		foreach (GameObject gameObj in GameObject.FindGameObjectsWithTag ("Player")) {
		}
	}
		
	/// <summary>
	/// Unity runs an IEnumerator collision handler as a coroutine, which lets WaitForSeconds delay
	/// the final Destroy.
	/// </summary>
	public IEnumerator OnCollisionEnter (Collision theCollision) {
		// Once missileMod has been destroyed by an earlier hit, it compares equal to null and
		// later collisions are ignored.
		if (missileMod == null)
			yield break;
		if (theCollision.gameObject.tag == "Player") {
			gpm.healthBar.value -= 5;
			SmokePrefab.emissionRate = 0f;
			Destroy (missileMod.gameObject);
			// Unparenting keeps the explosion in the scene, with its own 3 second timer, separate
			// from the missile.
			explosion.transform.parent = null;
			explosion.SetActive (true);
			explosion.GetComponentInChildren<AudioSource> ().enabled = true;
			explosion.GetComponentInChildren<AudioSource> ().Play ();
			Destroy (explosion, 3f);
			yield return new WaitForSeconds (5);
			Destroy (gameObject);
		} else if (theCollision.gameObject.tag == "Finish") { 
			SmokePrefab.emissionRate = 0f;
			Destroy (missileMod.gameObject);
			explosion.transform.parent = null;
			explosion.SetActive (true);
			explosion.GetComponentInChildren<AudioSource> ().enabled = true;
			explosion.GetComponentInChildren<AudioSource> ().Play ();
			Destroy (explosion, 3f);
			yield return new WaitForSeconds (5);
			Destroy (gameObject);
		}
	}
}
