using UnityEngine;

/// <summary>
/// The bike and its riders: the body, the behaviours that drive it and the rider models.
/// </summary>
public class CombineScript : MonoBehaviour {
	public Rigidbody rb;
	public Behaviour[] components;
	public GameObject[] players;
	public int rider;
}
