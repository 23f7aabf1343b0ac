/*
 * Drives the garbage-truck pickup as a chain of Invoke timers. pickUpGarbage hangs the trash can
 * on the hooks and starts the pick animation; dropGarbage follows 7 s later, startFade another 7 s
 * after that, and returnToGame 1.3 s into the fade, about 15.3 s in total. returnToGame gives
 * control back to the player and then, depending on GameConstants.activeLevel, shows the next
 * objective or completes the level. A separate chain walks the civilian back along its waypoints
 * and hides it.
 */
using UnityEngine;

public class GarbageTruck : MonoBehaviour {
	public GamePlayManager gpm;
	public GameObject civilian;
	public GameObject trashCan;
	public GameObject hooks;
	public GameObject truckBody;
	public GameObject garbage;
	public GameObject nextDestination;

	// Use this for initialization
	void Start () {
		
	}

	public void returnToGame(){
		// Physics is switched back on before the player object is reactivated.
		gpm.player.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		gpm.player.SetActive (true);
		gpm.mainCanvas.SetActive (true);
		gpm.player.GetComponent<Rigidbody> ().isKinematic = false;
		// Levels 3 and 5 end 1 s later. Levels 6 to 8 show text only once secondObjectiveCleared
		// is set, and other levels simply resume.
		if(GameConstants.activeLevel == 1){
			gpm.dialogScript.showObjBox ("Now Go to Junk Yard and dump the garbage !");
		}
		if(GameConstants.activeLevel == 5){
			Invoke ("Complete", 1f);
		}
		if(GameConstants.activeLevel == 3){
			Invoke ("Complete", 1f);
		}
		if(GameConstants.activeLevel == 6){
			if(GameConstants.secondObjectiveCleared){
				gpm.dialogScript.showObjBox ("Now Go to Junk Yard and dump the garbage !");
			}
		}
		if(GameConstants.activeLevel == 7){
			if(GameConstants.secondObjectiveCleared){
				gpm.dialogScript.showObjBox ("Now collect garbage from one other location!");
			}
		}
		if(GameConstants.activeLevel == 8){
			if(GameConstants.secondObjectiveCleared){
				gpm.dialogScript.showObjBox ("Now collect garbage from one other location and dump the garbage");
			}
		}
	}

	public void startFade(){
		gpm.fadeIn (1.5f);
		Invoke ("returnToGame", 1.3f);
	}

	public void pickUpGarbage(){
		trashCan.transform.parent = hooks.transform; 
		GetComponent<Animator> ().SetBool ("isPick", true);
		// Invoke finds its target by method name, so renaming any method in these chains silently
		// breaks them.
		Invoke ("dropGarbage", 7f);
	}
	public void dropGarbage(){
		GetComponent<Animator> ().SetBool ("isDrop", true);
		Invoke ("startFade", 7f);
	}


	public void CivilianReturn(){
		civilian.GetComponent<Animator> ().SetBool ("isIdle", true);
		civilian.GetComponent<Animator> ().SetBool ("isWalking", true);
		civilian.GetComponent<MyWayPoint> ().reverse = true;
		Invoke ("CivilianReturn2",0.5f);
	}

	public void CivilianReturn2(){
		civilian.GetComponent<MyWayPoint> ().go = true;
		Invoke ("CivilianReturn3", 4.5f);
	}

	public void CivilianReturn3(){
		// Both branches hide the civilian; only the first call also sets firstObjectiveCleared.
		if (GameConstants.firstObjectiveCleared) {
			civilian.SetActive (false);
		} else {
			civilian.SetActive (false);
			GameConstants.firstObjectiveCleared = true;
		}
	}

	public void Complete (){
		gpm.LevelComplete ();
	}

	public void Fail(){
		gpm.GameOver ();
	}
}
