using UnityEngine;

/// <summary>
/// The guide arrow: it turns each frame to face the level's next object.
/// </summary>
public class Arrow : MonoBehaviour {
	public static Arrow ins;
	public GameObject lookAtObject;

	void Awake () {
		ins = this;
	}

	void Update () {
		if (lookAtObject) {
			transform.LookAt (lookAtObject.transform);
		}
	}
}
