/*
 * Alternates two light groups: each method turns one group on and the other off, then schedules
 * the other method after frequency seconds, so the flashing loops.
 */
using UnityEngine;

public class BackLightsEffect : MonoBehaviour {

	public Light[] firstLights,secondLights;

	public float frequency = 0.5f;

	void Start () {
		showFirstLight ();
	}

	public void showFirstLight()
	{
		// secondLights is indexed by the length of firstLights, so it needs at least as many
		// entries.
		for (int i = 0; i < firstLights.Length; i++) 
		{
			firstLights [i].gameObject.SetActive (true);
			secondLights [i].gameObject.SetActive (false);
		}
		Invoke ("showSecondLight", frequency);
	}

	public void showSecondLight()
	{
		for (int i = 0; i < firstLights.Length; i++) 
		{
			firstLights [i].gameObject.SetActive (false);
			secondLights [i].gameObject.SetActive (true);
		}
		Invoke ("showFirstLight", frequency);
	}

}
