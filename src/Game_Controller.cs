/*
 * Sets up and drives one scene of the ten "levelConditions" stages kept in PlayerPrefs. Before the
 * first frame it places the player and activates that stage's LPlay and terrain objects. Every
 * frame it compares GameManager's shared enemy kill count with the stage's threshold. On reaching
 * it, the count resets to zero and the stage shows an info box or schedules the win through
 * GamePlayScript. Dismissing an info box through afterGettingInfo activates the hacking points. On
 * stages 3, 5, 7 and 9 a weapon-unlocked message appears for a time after the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_Controller : MonoBehaviour {

    public GameObject[] LPlay,Terrain_Objects,hackingPoint,infoBoxes;
    public GameObject Player,finalAnimation,UnlockMessage;
    public Transform enemyTarget;
    /// <summary>
    /// Assigned in Start, so it is null until this object's Start has run.
    /// </summary>
    public static Game_Controller Static;

    void Awake()
    {
        // Placing the player in Awake means the stage layout is ready before any Start or first
        // Update.
        setInitial();
    }
    void Start () {
        Static = this;
        // The kill counter lives on the GameManager singleton, so it is cleared here at the start
        // of each scene.
        GameManager.Instance.count_enemy = 0;
        showWeaponUnlockedMessage();
    }
    public void playerActive()
    {
        Player.SetActive(true);
    }
    void setInitial()
    {
        // A stage value n activates LPlay[n-1], and stages share terrain in pairs: for example 4
        // activates LPlay[3] with Terrain_Objects[2], the same terrain as stage 3. Any value
        // outside 1 to 10, including an unset key, activates nothing.
        if(PlayerPrefs.GetInt("levelConditions") == 1)
        {
            movePlayer(Player, new Vector3(33.7f, 3.8f, 95.3f), new Vector3(0, 180, 0));
            LPlay[0].SetActive(true);
            Terrain_Objects[0].SetActive(true);
        }
        else if(PlayerPrefs.GetInt("levelConditions") == 2)
        {
            movePlayer(Player, new Vector3(127.5f, 3.8f, 95.3f), new Vector3(0, 180, 0));
            LPlay[1].SetActive(true);
            Terrain_Objects[1].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 3)
        {
            movePlayer(Player, new Vector3(152.0f, 1.55f, 73.45f), new Vector3(0, 0, 0));
            LPlay[2].SetActive(true);
            Terrain_Objects[2].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 4)
        {
            movePlayer(Player, new Vector3(211.8f, 1.55f, 79.9f), new Vector3(0, 0, 0));
            LPlay[3].SetActive(true);
            Terrain_Objects[2].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 5)
        {
            movePlayer(Player, new Vector3(343.2f, 0.836f, 134.3f), new Vector3(0, 90, 0));
            LPlay[4].SetActive(true);
            Terrain_Objects[3].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 6)
        {
            movePlayer(Player, new Vector3(350.23f, 0.835f, 51.85f), new Vector3(0, 90, 0));
            LPlay[5].SetActive(true);
            Terrain_Objects[3].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 7)
        {
            movePlayer(Player, new Vector3(449.4f, 1.095f, 41f), new Vector3(0, 90, 0));
            LPlay[6].SetActive(true);
            Terrain_Objects[4].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 8)
        {
            movePlayer(Player, new Vector3(559.4f, 1.095f, 76f), new Vector3(0, 0, 0));
            LPlay[7].SetActive(true);
            Terrain_Objects[4].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 9)
        {
            movePlayer(Player, new Vector3(739.65f, 1.095f, 26.6f), new Vector3(0, 270, 0));
            LPlay[8].SetActive(true);
            Terrain_Objects[5].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 10)
        {
            movePlayer(Player, new Vector3(622.55f, 1.095f, 95.1f), new Vector3(0, 0, 0));
            LPlay[9].SetActive(true);
            Terrain_Objects[5].SetActive(true);
        }
    }
    void movePlayer(GameObject obj, Vector3 pos, Vector3 rot)
    {
        // Position is set relative to the parent while rotation is set in world space.
        obj.transform.localPosition = pos;
        obj.transform.eulerAngles = rot;
    }
    void Update()
    {
        checkConditions();
    }
    void checkConditions()
    {
		// The key is polled every frame. Resetting count_enemy to zero on a match makes each
		// threshold fire once, until another full set of kills is counted.
		if(PlayerPrefs.GetInt("levelConditions") == 1 || PlayerPrefs.GetInt("levelConditions") == 2)
        {
           if(GameManager.Instance.count_enemy >= 10)
            {
                GameManager.Instance.count_enemy = 0;
                GamePlayScript.Static.ColorChangeToZero();
				infoBoxes[0].SetActive(true);
            }
        }
        else if(PlayerPrefs.GetInt("levelConditions") == 3)
        {
            if (GameManager.Instance.count_enemy >= 11)
            {
                GameManager.Instance.count_enemy = 0;
                GamePlayScript.Static.ColorChangeToZero();
				infoBoxes[1].SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 4)
        {
            if (GameManager.Instance.count_enemy >= 12)
            {
                GameManager.Instance.count_enemy = 0;
                GamePlayScript.Static.ColorChangeToZero();
				// Stage 4 reuses infoBoxes[0], the same box as stages 1 and 2.
				infoBoxes[0].SetActive(true);
            }
            
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 5)
        {
            if (GameManager.Instance.count_enemy >= 12)
            {
                GameManager.Instance.count_enemy = 0;
                GamePlayScript.Static.ColorChangeToZero();
                infoBoxes[2].SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 6)
        {
            if (GameManager.Instance.count_enemy >= 10)
            {
                GameManager.Instance.count_enemy = 0;
                GamePlayScript.Static.ColorChangeToZero();
                // Stages 6 and 9 end without an info box, calling gameWin 2 s after the threshold
                // is reached.
                Invoke("gameWin", 2);
            }
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 7)
        {
            if (GameManager.Instance.count_enemy >= 12)
            {
                GameManager.Instance.count_enemy = 0;
                GamePlayScript.Static.ColorChangeToZero();
                infoBoxes[1].SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 8)
        {
            if (GameManager.Instance.count_enemy >= 14)
            {
                GameManager.Instance.count_enemy = 0;
                GamePlayScript.Static.ColorChangeToZero();
                infoBoxes[3].SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 9)
        {
            if (GameManager.Instance.count_enemy >= 18)
            {
                GameManager.Instance.count_enemy = 0;
                GamePlayScript.Static.ColorChangeToZero();
                Invoke("gameWin", 2);
            }
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 10)
        {
            if (GameManager.Instance.count_enemy >= 16)
            {
                GameManager.Instance.count_enemy = 0;
                GamePlayScript.Static.ColorChangeToZero();
                // Both timers start together: the final animation appears at 2 s and the win
                // follows at 10 s.
                Invoke("finalAnim", 2);
                Invoke("gameWin", 10);
            }
        }
    }
    /// <summary>
    /// Hides every info box, not only the one shown, and activates all hacking points.
    /// </summary>
    public void afterGettingInfo()
    {
        foreach (GameObject i in infoBoxes)
            i.SetActive(false);
        foreach (GameObject j in hackingPoint)
            j.SetActive(true);
        // After 2 s this calls ColorChangeToOne, pairing with the ColorChangeToZero call made when
        // the kill threshold was reached.
        Invoke("afterWait",2);
    }
	void afterWait(){
		GamePlayScript.Static.ColorChangeToOne ();
	}
    void gameWin()
    {
     GamePlayScript.Static.LevelWin();   
    }
    void finalAnim()
    {
        finalAnimation.SetActive(true);
    }
    void showWeaponUnlockedMessage()
    {
        // On stages 3, 5, 7 and 9 the message appears 12 s after Start and unlockInvokeActive
        // hides it 7 s later.
        if (PlayerPrefs.GetInt("levelConditions") == 3)
        {
            Invoke("unlockInvokeActive",12);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 5)
        {
            Invoke("unlockInvokeActive", 12);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 7)
        {
            Invoke("unlockInvokeActive", 12);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 9)
        {
            Invoke("unlockInvokeActive", 12);
        }
    }
    void unlockInvokeActive()
    {
        UnlockMessage.SetActive(true);
        Invoke("unlockInvokeInActive", 7);
    }
    void unlockInvokeInActive()
    {
        UnlockMessage.SetActive(false);
    }
}
