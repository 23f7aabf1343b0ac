/*
 * Applies the selected character, GameConstants.activeCharacter, to this object at start, either
 * by swapping one material slot or by enabling only the matching object. The character number is
 * 1-based, so character 2 uses index 1 of either array.
 */
using UnityEngine;

public class LoadPlayer : MonoBehaviour {

	public bool isMaterial;
	public bool isSkinMesh;
	public int MaterialLayerNumber;
	public Material[] materialToRender;
	public GameObject[] objectsToRender;
	Material[] mats;

	public void loadObject(){
		
		for (int i = 0; i < objectsToRender.Length; i++) {
			objectsToRender [i].gameObject.SetActive (false);
		}
		objectsToRender [GameConstants.activeCharacter - 1].gameObject.SetActive (true);
	}

	public void loadMaterial(){
		if (isSkinMesh) {
			// The slot is changed in the returned array and the whole array is assigned back
			// below. MaterialLayerNumber must be a valid slot index.
			mats = gameObject.GetComponent<SkinnedMeshRenderer> ().materials;
		} else {
			mats = gameObject.GetComponent<MeshRenderer> ().materials;
		}
		mats [MaterialLayerNumber] = materialToRender [GameConstants.activeCharacter - 1];
		if (isSkinMesh) {
			gameObject.GetComponent<SkinnedMeshRenderer> ().materials = mats;
		} else {
			gameObject.GetComponent<MeshRenderer> ().materials = mats;
		}
	}

	// Use this for initialization
	void Start () {
		Debug.Log ("Start:character: " + GameConstants.activeCharacter);
		if (isMaterial) {
			loadMaterial ();
		} else {
			loadObject ();
		}
	}
}
