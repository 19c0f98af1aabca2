/*
 * Component whose empty Start and Update do nothing.
 */
using UnityEngine;

public class FaceExpressionManager : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
		
	}
}
