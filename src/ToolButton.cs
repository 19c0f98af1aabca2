using UnityEngine;

/// <summary>
/// Put on every touchable object of the 2D scenes: turns the mouse and trigger messages into the
/// manager's handlers, named tool name + event (e.g. TissueMouseDown, DiaperTriggerEnter).
/// </summary>
public class ToolButton : MonoBehaviour {
	public GameObject Manager;
	public string ToolName;
	public bool Draggable;

	void OnMouseDown () {
		PlayerPrefs.SetString ("CurrentToolName", gameObject.name);
		Manager.SendMessage (ToolName + "MouseDown", SendMessageOptions.DontRequireReceiver);
	}

	void OnMouseDrag () {
		if (Draggable) {
			Vector3 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			transform.position = new Vector3 (point.x, point.y, transform.position.z);
		}
		Manager.SendMessage (ToolName + "MouseDrag", SendMessageOptions.DontRequireReceiver);
	}

	void OnMouseUp () {
		Manager.SendMessage (ToolName + "MouseUp", SendMessageOptions.DontRequireReceiver);
	}

	void OnTriggerEnter2D (Collider2D other) {
		PlayerPrefs.SetString ("CurrentTriggerToolName", gameObject.name);
		Manager.SendMessage (ToolName + "TriggerEnter", other.gameObject, SendMessageOptions.DontRequireReceiver);
	}

	void OnTriggerStay2D (Collider2D other) {
		PlayerPrefs.SetString ("CurrentTriggerToolName", gameObject.name);
		Manager.SendMessage (ToolName + "TriggerStay", other.gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
