using UnityEngine;

/// <summary>
/// On the football: each time it enters the goal the player's goal count and text go up.
/// </summary>
public class FootBallScript : MonoBehaviour {

	void OnTriggerEnter (Collider col) {
		if (col.CompareTag ("goal")) {
			_Player.instance.Goals++;
			_Player.instance.txtGoal.text = _Player.instance.Goals.ToString ();
		}
	}
}
