/*
 * Handles menu buttons. Play loads scene index 1 with a button sound, restart shows the rating
 * panel, and share saves a screenshot as a PNG.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class GUIManager : MonoBehaviour {
	public GameObject RatePanel;

	public void PlayButtonMouseDown() {
		SoundManager.instance.PlayButtonSound();
		Application.LoadLevelAsync(1);
	}

	public void FBLikeButtonMouseDown() {
		Application.OpenURL(""); // Facebook Page
	}

	public void RestartButtonMouseDown() {
		RatePanel.SetActive(true);
	}

	public void ShareButtonMouseDown() {
		StartCoroutine(ShareScreenshot());
	}

	public IEnumerator ShareScreenshot() {
		// Waiting for the end of the frame lets ReadPixels copy the fully rendered screen.
		yield return new WaitForEndOfFrame ();
		Texture2D screenTexture = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,true);
		screenTexture.ReadPixels (new Rect (0f, 0f, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply ();
		byte[] dataToSave = screenTexture.EncodeToPNG ();
		Destroy (screenTexture);

		// The file name uses local time to the second, so two shares within the same second
		// overwrite one file.
		string destination = Path.Combine (Application.persistentDataPath, System.DateTime.Now.ToString ("yyyy-MM-dd-HHmmss") + ".png");
		Debug.Log (destination);
		File.WriteAllBytes (destination, dataToSave);
	}
}
