/*
 * Adds two idle effects: a blink loop and a light flicker. Start begins MakeEyesClose, which shows
 * the closed-eye sprite for 0.5 s every 5 s while the face is normal. LightsMouseDown turns on the
 * light named by "CurrentToolName" and flickers the listed GUI textures and sprites through
 * TurnOffLightAnim, with LightOff blocking any overlap.
 */
using UnityEngine;
using System.Collections;

using Debug = UnityEngine.Debug;

public class InteractiveManager : MonoBehaviour {

	public GUITexture[] TexturesInLightOff;
	public SpriteRenderer[] SpritesInLightOff;

	public GameObject ClosedEye;
	public GameObject FaceExpression;
	public Sprite NormalFaceExpression;

	GameObject CurrentLight;
	bool LightOff;

	int count;

	void Start() {
		StartCoroutine (MakeEyesClose ());
	}
//-------------------- Lights
	public void LightsMouseDown () {
		if (!LightOff) {
			LightOff = true;
			CurrentLight = GameObject.Find (PlayerPrefs.GetString ("CurrentToolName"));
			CurrentLight.GetComponent<SpriteRenderer> ().enabled = true;
			StartCoroutine (TurnOffLightAnim (CurrentLight));
		}
	}

	IEnumerator MakeEyesClose() {
		yield return new WaitForSeconds (5);
		// If the face shows another expression at a check, no further blink is scheduled from
		// here.
		if (FaceExpression.GetComponent<SpriteRenderer>().sprite == NormalFaceExpression) {
			ClosedEye.SetActive (true);
			yield return new WaitForSeconds (0.5f);
			ClosedEye.SetActive (false);
			StartCoroutine(MakeEyesClose ());

		}
	}
	//-------------------- Light Methods
	IEnumerator TurnOffLightAnim (GameObject Lights) {
		// Each pass lowers alpha by 0.2, shades the light, then restores both after 0.2 s. The
		// count stops after four passes (count 1, 2, 3 repeat; 4 stops), about 1.6 s in all. It
		// uses the CurrentLight field, not the Lights parameter.
		foreach (GUITexture texture in TexturesInLightOff) {
			texture.color -= new Color (0, 0, 0, 0.2f);
		
		}
		foreach (SpriteRenderer spr in SpritesInLightOff) {
			spr.color -= new Color (0, 0, 0, 0.2f);
		}
		CurrentLight.GetComponent<SpriteRenderer> ().color = new Color (0, 0, 0, 0.3f);
		yield return new WaitForSeconds (0.2f);

		foreach (GUITexture texture in TexturesInLightOff) {
			texture.color += new Color (0, 0, 0, 0.2f);

		}
		foreach (SpriteRenderer spr in SpritesInLightOff) {
			spr.color += new Color (0, 0, 0, 0.2f);
		}
		CurrentLight.GetComponent<SpriteRenderer> ().color = new Color (0, 0, 0, 0);
		yield return new WaitForSeconds (0.2f);

		count++;
		if (count <= 3) {
			StartCoroutine (TurnOffLightAnim (CurrentLight));
		} else {
			count = 0;
			CurrentLight.GetComponent<SpriteRenderer> ().enabled = false;
			LightOff = false;
		}
	}
}
