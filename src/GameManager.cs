/*
 * Provides one shared GameManager object holding mutable game settings and counters. Callers reach
 * it only through Instance, which creates the object the first time it is read. Later reads return
 * that same object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager{
    /// <summary>
    /// Stays null until Instance is first read.
    /// </summary>
    private static GameManager instance = null;

    public bool gameover;
    public bool timeover;
    public bool win;
    public int count_enemy;
    public bool b_ExitDialogEnable;
    public bool first_time,speed;
    public int Counter;
    public bool tag;
    public float filling;
    public int barCount;
    public bool FadeProcess;
    public int rings_collected;
    public bool TOUCH_DRG;
    public bool crossplatform_mobile;
    public float drg_Cx;
    public float drg_Cy;
    public int flag7;

    public int world = 1;
    public int gun_option = 2;
    public int total_bullets = 10;
    public int targets = 2;
    public int duck = 2;
    public int crow = 2;
    public int pigeon = 2;
    public int sparrow = 2;
    public int owl = 2;
    public int seagull = 2;
    public int eagle = 2;

    public bool onetime = true;

    public float AIM_SMOOTH = 26;

    /// <summary>
    /// Private so outside code cannot construct a second object.
    /// </summary>
    private GameManager() { }

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
}
