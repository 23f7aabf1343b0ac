/*
 * Plays a one-shot landing effect. jumpCheck arms it; then, if this object is tagged JumpOver, its
 * next trigger contact with a collider tagged environment shows the particles, disarms, and hides
 * them 1.5 s later.
 */
using UnityEngine;

public class jumpEffect : MonoBehaviour {

	public GameObject Particles;
	public bool showParticles;
	public GameObject Camera; // Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void jumpCheck(){
		showParticles = true;
	}

	public void OnTriggerEnter(Collider other){
		if (gameObject.tag == "JumpOver") {
			if (other.gameObject.tag == "environment") {
				// Clearing showParticles here means later contacts show nothing until jumpCheck is
				// called again.
				if (showParticles) {
					Particles.SetActive (true);
					showParticles = false;
					Invoke ("restoreEffect", 1.5f);
				}
			}
		}
	}

	public void restoreEffect(){
		Particles.SetActive (false);
	}
}
