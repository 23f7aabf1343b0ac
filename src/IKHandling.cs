using UnityEngine;

public class IKHandling : MonoBehaviour {
	
	private Animator anim;
	public Transform IKTarget;
	public float IKWeight = 1.0f;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
	}

	/// <summary>
	/// Only called when the Animator layer has IK Pass enabled. IKWeight from 0 to 1 blends the
	/// right hand from its animated pose to IKTarget.
	/// </summary>
	void OnAnimatorIK(){
		anim.SetIKPositionWeight (AvatarIKGoal.RightHand, IKWeight);
		anim.SetIKPosition (AvatarIKGoal.RightHand, IKTarget.position);
	}
	// Update is called once per frame
	void Update () {
		
	}
			
}
