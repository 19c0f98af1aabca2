/*
 * Slides a row of clinic items left one slot at a time. Start records each item's x into XPos and
 * enables the first usable collider. Each MoveItems call, reached through the static instance,
 * eases the items one slot further. It hides the items already passed, enables the next usable
 * collider and turns that item's child sprites fully opaque. After four steps the last item is
 * pinned to UltraSonoFinalPos.
 */
using UnityEngine;
using System.Collections;

public class MoveClinicItems : MonoBehaviour {
	public static MoveClinicItems instance;
	public GameObject[] ClinicItems;
	public float[] XPos;
	public BoxCollider2D[] ClinicUsableItems;
	int count;
	Vector3 UltraSonoFinalPos;

	/// <summary>
	/// Always count + 1: how far the second-to-last item must shift from its own recorded slot.
	/// </summary>
	int tracker = 1;
	// Use this for initialization

	void Start () {
		instance = this;
		for (int i = 0; i <= ClinicItems.Length - 1; i++) {
			
			XPos [i] = ClinicItems [i].transform.localPosition.x;
		}
		ClinicUsableItems [count].enabled = true;
		UltraSonoFinalPos = new Vector3 (1f,0.14f);
	}

	void Update () {
		
	}

	public void MoveItems () {
		StartCoroutine (MovePos ());
	}

	IEnumerator MovePos () {
		// Example with 6 items on the first call (count 0, tracker 1): each item i eases toward
		// XPos[i-1], and item 0 hides. Because the Lerp eases and never lands exactly, the loop
		// ends once item 4 is within 0.2 of XPos[3].
		if (ClinicItems.Length - 2 - tracker >= 0) {
			while (ClinicItems [ClinicItems.Length - 2].transform.localPosition.x - XPos [ClinicItems.Length - 2 - tracker] >= 0.2f) {
				for (int i = 0; i <= ClinicItems.Length - 1; i++) {
					if (i - 1 - count >= 0) {
						ClinicItems [i].transform.localPosition = new Vector3 (Mathf.Lerp (ClinicItems [i].transform.localPosition.x, XPos [i - 1 - count], Time.smoothDeltaTime * 2), ClinicItems [i].transform.localPosition.y, ClinicItems [i].transform.localPosition.z);
					} else {
						ClinicItems [i].SetActive (false);
					}
					if (count >= 4) {
						ClinicItems [ClinicItems.Length - 1].transform.localPosition = UltraSonoFinalPos;
					}
				}
				yield return 0;
			}
			count++;
			tracker++;
			if (count >= 4) {
				ClinicItems [ClinicItems.Length - 1].transform.localPosition = UltraSonoFinalPos;
			}
			ClinicUsableItems [count].enabled = true;
			int childcount = ClinicItems [count].gameObject.transform.childCount;
			for (int i = 0; i < childcount; i++) {
				ClinicItems [count].transform.GetChild (i).GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
			}
		} else {
			// With no slot left to shift into, the items stay put and only the next item is
			// activated.
			count++;
			ClinicUsableItems [count].enabled = true;
			int childcount = ClinicItems [count].gameObject.transform.childCount;
			for (int i = 0; i < childcount; i++) {
				ClinicItems [count].transform.GetChild (i).GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
			}
		}
	}
}
