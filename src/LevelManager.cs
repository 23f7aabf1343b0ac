/*
 * Sets up the level chosen in GameConstants.activeLevel when the scene starts. It activates that
 * level's root object, hides the main canvas, shows the dialog, records a score value and moves
 * the player to the matching start point. Level n uses levels[n-1] and startingPoints[n-1], so
 * both arrays need at least eight entries for the eight handled levels. Any other level number
 * leaves every level inactive and the player where it is.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	/// <summary>
	/// When set, the inspector value of level replaces GameConstants.activeLevel, for example to
	/// open level 4 directly.
	/// </summary>
	public bool levelTest;
	public GamePlayManager gpm;
	public GameObject[] levels;
	public int level = 1;
	public GameObject[] startingPoints;
	/// <summary>
	/// Score figure per level, from 3400 for levels 1 and 3 up to 14000 for level 8.
	/// </summary>
	public int levelScoreText;
	public GameObject Door1Level2;
	public GameObject Door2Level2;
	public GameObject Door1Level3;
	public GameObject Door2Level3;
	public GameObject Door1Level4;
	public GameObject Door2Level4;
	public GameObject Door3Level4;
	public GameObject Door4Level4;
	public GameObject Door1Level5;
	public GameObject Door2Level5;
	public GameObject Door3Level5;
	public GameObject Door4Level5;
	public GameObject Door5Level5;
	public GameObject Door6Level5;
	public GameObject Door1Level6;
	public GameObject Door2Level6;
	public GameObject Door3Level6;
	public GameObject Door4Level6;
	public GameObject Door5Level6;
	public GameObject Door6Level6;
	public GameObject Door7Level6;
	public GameObject Door8Level6;

	void Awake () {
	}
	
	void Start () {
		// Both branches call loadLevel; the test flag only changes which level number it reads.
		if (levelTest) {
			GameConstants.activeLevel = level;
			loadLevel ();
		} else {
			loadLevel ();	
		}
	}

	/// <summary>
	/// Every case repeats the same steps with its own index, so adding a level means a new case
	/// plus new entries in levels and startingPoints.
	/// </summary>
	public void loadLevel(){
		switch (GameConstants.activeLevel) {
		case 1:
			levels [0].SetActive (true);
			gpm.mainCanvas.SetActive (false);
			gpm.dialogScript.gameObject.SetActive (true);
			levelScoreText = 3400;
			// Position and rotation both come from the start point's transform; level 3, for
			// instance, reads startingPoints[2].
			gpm.player.gameObject.transform.position = startingPoints [0].transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints [0].transform.rotation;
			break;
		case 2:
			levels [1].SetActive (true);
			gpm.mainCanvas.SetActive (false);
			levelScoreText = 4000;
			gpm.player.gameObject.transform.position = startingPoints [1].transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints [1].transform.rotation;
			gpm.dialogScript.gameObject.SetActive (true);
			break;
		case 3:
			levels [2].SetActive (true);
			levelScoreText = 3400;
			gpm.mainCanvas.SetActive (false);
			gpm.player.gameObject.transform.position = startingPoints [2].transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints [2].transform.rotation;
			gpm.dialogScript.gameObject.SetActive (true);
			break;
		case 4:
			levels [3].SetActive (true);
			levelScoreText = 6700;
			gpm.mainCanvas.SetActive (false);
			gpm.player.gameObject.transform.position = startingPoints [3].transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints [3].transform.rotation;
			gpm.dialogScript.gameObject.SetActive (true);
			break;
		case 5:
			levels [4].SetActive (true);
			levelScoreText = 9100;
			gpm.mainCanvas.SetActive (false);
			gpm.player.gameObject.transform.position = startingPoints [4].transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints [4].transform.rotation;
			gpm.dialogScript.gameObject.SetActive (true);
			break;
		case 6:
			levels [5].SetActive (true);
			levelScoreText = 10200;
			gpm.mainCanvas.SetActive (false);
			gpm.player.gameObject.transform.position = startingPoints [5].transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints [5].transform.rotation;
			gpm.dialogScript.gameObject.SetActive (true);
			break;
		case 7:
			levels [6].SetActive (true);
			levelScoreText = 11000;
			gpm.mainCanvas.SetActive (false);
			gpm.player.gameObject.transform.position = startingPoints [6].transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints [6].transform.rotation;
			gpm.dialogScript.gameObject.SetActive (true);
			break;
		case 8:
			levels [7].SetActive (true);
			levelScoreText = 14000;
			gpm.mainCanvas.SetActive (false);
			gpm.player.gameObject.transform.position = startingPoints [7].transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints [7].transform.rotation;
			gpm.dialogScript.gameObject.SetActive (true);
			break;
		// Values outside 1 to 8 land here and change nothing, so levelScoreText keeps its
		// inspector value.
		default:
			break;
		}
	}

}
