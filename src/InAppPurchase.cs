using UnityEngine;

/// <summary>
/// Holds no logic, so attaching it does nothing at runtime.
/// </summary>
public class InAppPurchase : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}
}
