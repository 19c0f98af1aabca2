using UnityEngine;

/// <summary>
/// A civilian who walks forward across the road while isStop is false.
/// </summary>
public class CivilianRoadCross : MonoBehaviour {
	public bool isStop = true;
	public float speed = 1f;

	void Update () {
		if (!isStop) {
			transform.position += transform.forward * speed * Time.deltaTime;
		}
	}
}
