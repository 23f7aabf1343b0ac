/*
 * When the Player enters a checkpoint, the checkpoint hides itself and activates nextCheckPoint; a
 * Finish-tagged point also adds to GameConstants.hitCount and shows the count out of 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckPoints : MonoBehaviour {

	public GameObject nextCheckPoint;
	public GamePlayManager gpm;
	public Text text;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void OnTriggerEnter(Collider other)
	{
		if (gameObject.tag == "checkPoint" && other.gameObject.tag == "Player" ) 
		{
			gameObject.SetActive (false);
			nextCheckPoint.SetActive (true);
		}
		if (gameObject.tag == "Finish" && other.gameObject.tag == "Player" ) 
		{
			GameConstants.hitCount++;
			gameObject.SetActive (false);
			nextCheckPoint.SetActive (true);
			text.text = GameConstants.hitCount + " / 2";

			Debug.Log ("hitcount: " + GameConstants.hitCount);
			// The level completes when the shared hitCount reaches exactly 2, so increments made
			// by other scripts also count toward it.
			if (GameConstants.hitCount == 2) 
			{
				gpm.LevelComplete ();
			} 
		}
	}
}
