using UnityEngine;

public class ThrowObject : MonoBehaviour {

	public static ThrowObject instance;
	public float Speed = 13f;
	private Vector3 relativeDirection = Vector3.forward;
	public float duration = 5f;
	// Use this for initialization
	void Start () {

		instance = this;
		Destroy (this.gameObject, duration);

	}
	
	// Update is called once per frame


	void Update () {

		// Moves along its own forward axis at Speed units per second until Start's timed Destroy
		// removes it.
		Vector3 worldDir = transform.rotation * relativeDirection;
		transform.position += worldDir * Speed * Time.deltaTime;

	}



}
