using UnityEngine;

/// <summary>
/// Holds a GamePlayManager reference but has no behaviour of its own.
/// </summary>
public class LookAtMe : MonoBehaviour {
	public GamePlayManager gpm;

	// Use this for initialization
	void Start () {
		
	}
	
}
