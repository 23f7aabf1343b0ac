/*
 * Shows a text line by filling objText, then activating objBox.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogScript : MonoBehaviour {
	public GameObject objBox;
	public Text objText;

	public void showObjBox(string text){
		objText.text = text;
		objBox.SetActive (true);
	}
}
