/*
 * Keeps one background-sound object across scene loads: the first instance is kept and marked
 * DontDestroyOnLoad, and any later copy destroys its own GameObject.
 */
using UnityEngine;

public class BgSoundController : MonoBehaviour
{
    static BgSoundController instance = null;

    public static BgSoundController Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        GameObject.DontDestroyOnLoad(this.gameObject);
    }
}
