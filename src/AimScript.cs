/*
 * Each frame after animation, turns the animator's right lower arm bone toward Target, then adds
 * Offset as an extra Euler rotation.
 */
using UnityEngine;

public class AimScript : MonoBehaviour {

	public Transform Target;
	public Vector3 Offset;

	private Animator anim;
	private Transform chest;

	void Start () {
		anim = GetComponent<Animator>();
		chest = anim.GetBoneTransform(HumanBodyBones.RightLowerArm);
	}

	void LateUpdate () {
		chest.LookAt(Target.position);
		chest.rotation = chest.rotation * Quaternion.Euler(Offset);
	}
}
