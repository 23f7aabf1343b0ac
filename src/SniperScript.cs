/*
 * Holds one texture field, DefaultCrosshair, and no behaviour of its own.
 */
using UnityEngine;

public class SniperScript : MonoBehaviour {
	public Texture DefaultCrosshair;
}
