using UnityEngine;

/// <summary>
/// Holds the hands on the carried item: the right and left hand IK goals follow rightIK and leftIk.
/// </summary>
public class LeftRightAnimation : MonoBehaviour {
	public Transform rightIK;
	public Transform leftIk;

	void OnAnimatorIK (int layerIndex) {
		Animator anim = GetComponent<Animator> ();
		SetGoal (anim, AvatarIKGoal.RightHand, rightIK);
		SetGoal (anim, AvatarIKGoal.LeftHand, leftIk);
	}

	void SetGoal (Animator anim, AvatarIKGoal goal, Transform target) {
		anim.SetIKPositionWeight (goal, target ? 1 : 0);
		if (target) {
			anim.SetIKPosition (goal, target.position);
		}
	}
}
