using UnityEngine;

/// <summary>
/// Moves the level-up camera part of the way to its target each frame.
/// </summary>
public class CamLerp : MonoBehaviour {
	public Transform to;
	public float speed = 2f;

	void Update () {
		if (to) {
			transform.position = Vector3.Lerp (transform.position, to.position, speed * Time.deltaTime);
			transform.rotation = Quaternion.Slerp (transform.rotation, to.rotation, speed * Time.deltaTime);
		}
	}
}
