/*
 * Plays a one-shot clip for a right punch, left punch or kick at the main camera's position, so
 * distance from the robot does not quiet it.
 */
using UnityEngine;

public class RobotHitSounds : MonoBehaviour {
	public AudioClip rightPunch;
	public AudioClip leftPunch;
	public AudioClip kick;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void RightPunch() {
		// PlayClipAtPoint makes its own temporary audio source, so this object needs none.
		AudioSource.PlayClipAtPoint(rightPunch, Camera.main.transform.position);
	}
	public void LeftPunch() {
		AudioSource.PlayClipAtPoint(leftPunch, Camera.main.transform.position);
	}
	public void Kick() {
		AudioSource.PlayClipAtPoint(kick,Camera.main.transform.position);
	}
}
