using UnityEngine;
using System.Collections;

/// <summary>
/// Ties the levels together: the level number, each level's data, the shared panels and cameras.
/// </summary>
public class GamePlay : MonoBehaviour {

	// 1-based; set before a scene loads.
	public static int levelNo = 1;
	public static GamePlay instance;

	[System.Serializable]
	public class Level
	{
		public LevelData levelData;
	}

	[System.Serializable]
	public class LevelData
	{
		public bool itemEquipped;
		public GameObject pickUpItems;
		public GameObject[] levelUpCamLerp;
		public GameObject[] arrowPointObjects;
		public GameObject putDownPrefab;
		public GameObject item;
		public Transform IkPosRight;
		public int coin;
	}

	public Level[] levels;
	public GameObject pnlMain, WinControls, WinFootballControls, _stunts, blackScreen, mainCam, lerpCam;
	public GameObject pnlLevelComplete, pnlLevelFailed, pnlBikeControls;
	public bool isSit;

	void Awake () {
		instance = this;
	}

	public IEnumerator ILevelUp (float delay) {
		yield return new WaitForSeconds (delay);
		pnlLevelComplete.SetActive (true);
	}

	public IEnumerator ILevelFailed () {
		yield return new WaitForSeconds (1);
		pnlLevelFailed.SetActive (true);
	}

	public IEnumerator StartLevel (float delay) {
		yield return new WaitForSeconds (delay);
		pnlMain.SetActive (true);
	}

	/// <summary>
	/// Gives the controls and the follow camera to the player, or to the bike.
	/// </summary>
	public void CameraAndControlHandle (bool isPlayer) {
		WinControls.SetActive (isPlayer);
		pnlBikeControls.SetActive (!isPlayer);
		mainCam.GetComponent<SmoothFollow> ().target = isPlayer ? _Player.instance.transform : _Bike.instance.transform;
	}
}
