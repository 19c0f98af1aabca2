/*
 * Runs a clinic mini-game scene with six tools: oxygen mask, blood pressure cuff, pill,
 * stethoscope, gel tube and ultrasound probe. For each tool, mouse-down shows a glow on the target
 * body part and a tutorial sprite, and mouse-up hides them. A trigger-enter handler starts that
 * tool's coroutine when the tool touches the right tagged collider. Five of the coroutines end by
 * calling MoveClinicItems.instance.MoveItems(). The ultrasound coroutine instead closes the scene
 * and calls GamePlay.instance.ILevelUp(1). The face and lips sprites are shared state: most
 * reactions start only while the face is NormalFace, so an expression that is already running is
 * not overwritten.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClinicSceneManager : MonoBehaviour {
	/// <summary>
	/// While the chair is pressed, its Animator is switched on and plays the vibration;
	/// MakeChairVibrateOff switches it off again two seconds later.
	/// </summary>
	public GameObject				Chair;

	/*------------------ Oxygen Mask System ------------------*/
	public GameObject				OxygenMaskInMouth;
	public GameObject				OxygenMaskInCylinder;

	/*------------------ Blood Pressure Check System ------------------*/
	public GameObject				BPCheckerInTable;
	public GameObject				BPCheckSystem;
	/// <summary>
	/// Shows the fixed run of readings written by ShowBPIndicator.
	/// </summary>
	public TextMesh					BPText;
	/*------------------ Medicine Pill System ------------------*/
	public GameObject				MedicinePill;

	/*------------------ StethoScope System ------------------*/
	public GameObject				StethoInTable;
	public GameObject				StethoCheckUpSystem;


	/*------------------ Tube Gel System ------------------*/
	public GameObject				TubeGel;
	/// <summary>
	/// Gel spread on the belly. While it is active, TubeGelTriggerEnter does nothing, and belly
	/// dragging grows its scale. MakeUltraSonoSystemOn hides it again.
	/// </summary>
	public GameObject				GelInsideTube;

	/*------------------ UltraSono System ------------------*/
	public GameObject				UltraSonoSmallWire;
	public GameObject				UltraSonoLongWire;
	public GameObject				UltraSonoSystem;
	public GameObject				UltraSonoIndicator;
	public GameObject				CongratsBabyPanel;
	public GameObject				MomParent;

	/// <summary>
	/// Glow hints on the mouth, belly and hand targets. Mouse-down on a tool shows one, and
	/// mouse-up or a successful trigger hides it.
	/// </summary>
	public GameObject				TutorialGlowInMouth;
	public GameObject				TutorialGlowInBelly;
	public GameObject				TutorialGlowInHand;

	/// <summary>
	/// The sprite on this renderer is compared by reference with NormalFace to decide whether a new
	/// expression may start.
	/// </summary>
	public GameObject				FaceExpressionObj;
	public GameObject				LipsExpressionObj;

	public Sprite					NormalFace;
	public Sprite					BigSmileyFace;
	public Sprite					DrinkFace;
	public Sprite					OddFace;
	public Sprite					NormalSmileyFace;

	public Sprite					NormalLips;
	public Sprite					BigSmileyLips;
	public Sprite					DrinkLips;
	public Sprite					OddLips;
	public Sprite					NormalSmileyLips;

	/// <summary>
	/// Hint to rub the gel. It is shown when the tube is released or the gel is applied, and hidden
	/// when the belly is dragged or the ultrasound probe is picked up.
	/// </summary>
	public GameObject				HandIconGelRub;
	/// <summary>
	/// One SpriteRenderer shared by all tools. Its sprite is swapped on mouse-down and set to null
	/// on release or on a successful trigger.
	/// </summary>
	public GameObject				Tutorial;

	public Sprite					OxygenMaskTutorial;
	public Sprite					BPCheckTutorial;
	public Sprite					MedicinePillTutorial;
	public Sprite					StethoTutorial;
	public Sprite					TubeGelTutorial;
	public Sprite					UltraSonotutorial;

	private GameObject				CurrentLight;
	/// <summary>
	/// Local start positions captured in Start. The coroutines put each used tool back at its start
	/// position so it reappears on the table.
	/// </summary>
	private Vector3					OxyMaskCylinInitPos;
	private Vector3					BPTableInitPos;
	private Vector3					MedicinePillInitPos;
	private Vector3					StethoTableInitPos;
	private Vector3					TubeGelInitPos;

	/// <summary>
	/// Set to false while the oxygen mask is on the face, so a belly tap does not start a laugh.
	/// MakeOxygenMaskActive sets it back to true at its end.
	/// </summary>
	private bool					canPlayLaugh = true;

	/// <summary>
	/// The positions are read here, before any dragging, because the coroutines later restore the
	/// tools from these values.
	/// </summary>
	void Start () {
		OxyMaskCylinInitPos = OxygenMaskInCylinder.transform.localPosition;
		BPTableInitPos		= BPCheckerInTable.transform.localPosition;
		MedicinePillInitPos = MedicinePill.transform.localPosition;
		StethoTableInitPos	= StethoInTable.transform.localPosition;
		TubeGelInitPos		= TubeGel.transform.localPosition;
	}


	public void ChairMouseDown() {
		Chair.GetComponent<Animator>().enabled = true;
		StartCoroutine(MakeChairVibrateOff());
	}

	public void ChairMouseUp() {

	}

	public void ChairMouseDrag() {

	}

	public void OxygenMaskMouseDown() {
		TutorialGlowInMouth.SetActive(true);
		Tutorial.GetComponent<SpriteRenderer>().sprite = OxygenMaskTutorial;
	}

	public void OxygenMaskMouseUp() {
		TutorialGlowInMouth.SetActive(false);
		Tutorial.GetComponent<SpriteRenderer>().sprite = null;
	}

	/// <summary>
	/// Sets canPlayLaugh to false at once, so the belly laugh is blocked for the whole 4.25 seconds
	/// of the mask sequence.
	/// </summary>
	public void OxygenMaskTriggerEnter(GameObject coll) {
		if (coll.CompareTag("FaceCollider")) {
			canPlayLaugh = false;
			TutorialGlowInMouth.SetActive(false);
			Tutorial.GetComponent<SpriteRenderer>().sprite = null;
			StartCoroutine(MakeOxygenMaskActive());
		}
	}

	public void BPCheckMouseDown() {
		TutorialGlowInHand.SetActive(true);
		Tutorial.GetComponent<SpriteRenderer>().sprite = BPCheckTutorial;
	}

	public void BPCheckMouseUp() {
		TutorialGlowInHand.SetActive(false);
		Tutorial.GetComponent<SpriteRenderer>().sprite = null;
	}

	public void BPCheckTriggerEnter(GameObject coll) {
		if (coll.CompareTag("HandCollider")) {
			TutorialGlowInHand.SetActive(false);
			Tutorial.GetComponent<SpriteRenderer>().sprite = null;
			StartCoroutine(MakeBPCheck());
		}
	}

	public void MedicinePillMouseDown() {
		TutorialGlowInMouth.SetActive(true);
		Tutorial.GetComponent<SpriteRenderer>().sprite = MedicinePillTutorial;
	}

	public void MedicinePillMouseUp() {
		TutorialGlowInMouth.SetActive(false);
		Tutorial.GetComponent<SpriteRenderer>().sprite = null;
	}

	public void MedicinePillTriggerEnter(GameObject coll) {
		// The PlayerPrefs key must hold MedicinePillToEat. It is reset to none right away, so a
		// second overlap does nothing until the key is set to MedicinePillToEat again.
		if (coll.CompareTag("FaceCollider") && PlayerPrefs.GetString("CurrentTriggerToolName") == "MedicinePillToEat") {
			PlayerPrefs.SetString("CurrentTriggerToolName", "none");
			TutorialGlowInMouth.SetActive(false);
			StartCoroutine(MakeMedicinePillEat());
			Debug.Log ("OutSideMedicinePill");
			// The odd face and the pill sound play only when the face is neutral, and
			// MakeNormalFace restores the face after 0.75 seconds.
			if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
				SoundManager.instance.PlayMedicinePillSound();
				Debug.Log ("InsideMedicinePill");
				FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = OddFace;
				LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = OddLips;
				StartCoroutine(MakeNormalFace(0.75f));
				Debug.Log ("qwqwInsideMedicinePill");
			}
			Tutorial.GetComponent<SpriteRenderer>().sprite = null;
		}
	}

	public void StethoScopeMouseDown() {
		TutorialGlowInBelly.SetActive(true);
		Tutorial.GetComponent<SpriteRenderer>().sprite = StethoTutorial;
	}

	public void StethoScopeMouseUp() {
		TutorialGlowInBelly.SetActive(false);
		Tutorial.GetComponent<SpriteRenderer>().sprite = null;
	}

	public void StethoScopeTriggerEnter(GameObject coll) {
		if (coll.CompareTag("BellyCollider")) {
			TutorialGlowInBelly.SetActive(false);
			StartCoroutine(MakeStethoHeartCheckupOn());
			Tutorial.GetComponent<SpriteRenderer>().sprite = null;
		}
	}

	public void TubeGelMouseDown() {
		TutorialGlowInBelly.SetActive(true);
		Tutorial.GetComponent<SpriteRenderer>().sprite = TubeGelTutorial;
	}

	public void TubeGelMouseUp() {
		TutorialGlowInBelly.SetActive(false);
		HandIconGelRub.SetActive(true);
		Tutorial.GetComponent<SpriteRenderer>().sprite = null;
	}

	public void TubeGelTriggerEnter(GameObject coll) {
		// The gel must not be active yet, so the gel is applied only once per spread.
		if (coll.CompareTag("BellyCollider") && !GelInsideTube.activeSelf) {
			StartCoroutine(MakeGelTubeActive());
			// The drink face has no timed reset here. It stays until UltraSonoMouseDown sets the
			// face back to normal.
			if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
				FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = DrinkFace;
				LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = DrinkLips;
			}
			Tutorial.GetComponent<SpriteRenderer>().sprite = null;
		}
	}

	public void UltraSonoMouseDown() {
		TutorialGlowInBelly.SetActive(true);
		HandIconGelRub.SetActive(false);
		// The face is reset unconditionally here, which clears the drink face left by the gel
		// step.
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalFace;
		LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalLips;
		Tutorial.GetComponent<SpriteRenderer>().sprite = UltraSonotutorial;
	}

	public void UltraSonoMouseUp() {
		TutorialGlowInBelly.SetActive(false);
		Tutorial.GetComponent<SpriteRenderer>().sprite = null;
	}

	public void UltraSonoTriggerEnter(GameObject coll) {
		if (coll.CompareTag("BellyCollider")) {
			StartCoroutine (MakeUltraSonoSystemOn());
			Tutorial.GetComponent<SpriteRenderer>().sprite = null;
		}
	}

	public void BellyColliderForFaceExpressionMouseDown() {
		// A belly tap makes her laugh only when the face is neutral and no oxygen mask is on. The
		// big smile lasts 1.75 seconds.
		if(FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace && canPlayLaugh) {
			SoundManager.instance.PlayBellySound();
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = BigSmileyFace;
			LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = BigSmileyLips;
			StartCoroutine(MakeNormalFace(1.75f));
		}
	}

	public void BellyColliderForFaceExpressionMouseDrag() {
		HandIconGelRub.SetActive(false);
		// Each axis grows by one eighth of the smoothed frame time, which is about 0.0021 per
		// frame at 60 fps. The limit is checked before the add, so x can end up to one step past
		// 1.2.
		if(GelInsideTube.transform.localScale.x <= 1.2f && GelInsideTube.activeSelf) {
			GelInsideTube.transform.localScale += new Vector3(Time.smoothDeltaTime * .125f, Time.smoothDeltaTime * .125f, Time.smoothDeltaTime * .125f);
		}
	}

	public void BackButtonMouseDown() {
		SoundManager.instance.PlayButtonSound();
		// Loads the scene at build index 1.
		Application.LoadLevelAsync(1);
	}

	public void TestMouseDown() {
	}

	public void TestMouseUp() {
	}

	public void TestMouseDrag() {
	}

	/// <summary>
	/// Sets the neutral face and lips after the given delay. If two of these run at once, the
	/// earlier timer may cut the later expression short.
	/// </summary>
	IEnumerator MakeNormalFace(float timer) {
		yield return new WaitForSeconds(timer);
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalFace;
		LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalLips;
	}

	/// <summary>
	/// Timeline: the long wire shows at once, the scan view after 1.5 seconds, and the indicator
	/// and sound 0.75 seconds later. After 4.5 more seconds the congratulation panel replaces the
	/// mother. Leveling up follows another 4.5 seconds later, about 11.25 seconds in total.
	/// </summary>
	IEnumerator MakeUltraSonoSystemOn() {
		TutorialGlowInBelly.SetActive(false);
		if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = OddFace;
			LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = OddLips;
		}
		GelInsideTube.SetActive(false);
		UltraSonoSmallWire.gameObject.SetActive(false);
		UltraSonoLongWire.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		UltraSonoSystem.SetActive(true);
		yield return new WaitForSeconds(.75f);
		UltraSonoIndicator.SetActive(true);
		SoundManager.instance.PlayUltraSonoSound();
		yield return new WaitForSeconds(4.5f);
		SoundManager.instance.UltraSonoSound.Stop();
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyFace;
		LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyLips;
		// Hides the parent of the small wire, which takes the whole group holding it off screen.
		UltraSonoSmallWire.transform.parent.gameObject.SetActive(false);
		CongratsBabyPanel.SetActive(true);
		UltraSonoSystem.SetActive(false);
		UltraSonoLongWire.SetActive(false);
		MomParent.SetActive(false);
		SoundManager.instance.PlayBabyLaughSound();
		yield return new WaitForSeconds(4.5f);
		// The level-up coroutine belongs to this component, so it stops if this object is disabled
		// or destroyed.
		StartCoroutine(GamePlay.instance.ILevelUp(1));
	}

	/// <summary>
	/// The tube stays visible for 1.5 seconds after the gel appears, then it is hidden and the
	/// items move on.
	/// </summary>
	IEnumerator MakeGelTubeActive() {
		HandIconGelRub.SetActive(true);
		GelInsideTube.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		TubeGel.SetActive(false);
		MoveClinicItems.instance.MoveItems();
	}

	IEnumerator MakeStethoHeartCheckupOn() {
		if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = BigSmileyFace;
			LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = BigSmileyLips;
		}
		// The collider is turned off and the tool is moved back to its start position. Nothing in
		// this class turns that collider back on.
		StethoInTable.SetActive(false);
		StethoInTable.GetComponent<BoxCollider2D>().enabled = false;
		StethoCheckUpSystem.SetActive(true);
		StethoInTable.transform.localPosition = StethoTableInitPos;
		SoundManager.instance.PlayHeartBeatSound();
		// The heartbeat plays for 3.5 seconds, then the tool returns to the table and the face
		// goes back to neutral.
		yield return new WaitForSeconds(3.5f);
		SoundManager.instance.HeartBeatSound.Stop();
		StethoInTable.SetActive(true);
		StethoCheckUpSystem.SetActive(false);
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalFace;
		LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalLips;
		MoveClinicItems.instance.MoveItems();
	}

	/// <summary>
	/// The pill is hidden and moved back at once, and the items move on one second later.
	/// </summary>
	IEnumerator MakeMedicinePillEat() {
		MedicinePill.SetActive(false);
		MedicinePill.GetComponent<BoxCollider2D>().enabled = false;
		MedicinePill.transform.localPosition = MedicinePillInitPos;
		yield return new WaitForSeconds(1);
		MoveClinicItems.instance.MoveItems();
	}

	/// <summary>
	/// The mask stays on the mouth for 3.5 seconds with the oxygen sound. After it returns to the
	/// cylinder, a short smile follows 0.75 seconds later if the face is neutral.
	/// </summary>
	IEnumerator MakeOxygenMaskActive() {
		OxygenMaskInMouth.SetActive(true);
		OxygenMaskInCylinder.SetActive(false);
		OxygenMaskInCylinder.GetComponent<BoxCollider2D>().enabled = false;
		OxygenMaskInCylinder.transform.localPosition = OxyMaskCylinInitPos;
		SoundManager.instance.PlayOxygenSound();
		yield return new WaitForSeconds(3.5f);
		SoundManager.instance.OxygenSound.Stop();
		OxygenMaskInMouth.SetActive(false);
		OxygenMaskInCylinder.SetActive(true);
		yield return new WaitForSeconds(.75f);
		if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyFace;
			LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyLips;
			StartCoroutine(MakeNormalFace(0.75f));
		}
		canPlayLaugh = true;
		MoveClinicItems.instance.MoveItems();
	}

	/// <summary>
	/// ShowBPIndicator runs alongside this coroutine and takes 4.5 seconds, made of nine
	/// half-second steps. The 5.2-second wait therefore outlasts it by 0.7 seconds before the cuff
	/// Animator stops.
	/// </summary>
	IEnumerator MakeBPCheck() {
		BPCheckerInTable.SetActive(false);
		BPCheckerInTable.GetComponent<BoxCollider2D>().enabled = false;
		BPCheckSystem.SetActive(true);
		BPCheckerInTable.transform.localPosition = BPTableInitPos;
		StartCoroutine(ShowBPIndicator());
		yield return new WaitForSeconds(5.2f);
		BPCheckSystem.GetComponent<Animator>().enabled = false;
		yield return new WaitForSeconds(.75f);
		BPCheckerInTable.SetActive(true);
		BPCheckSystem.SetActive(false);
		yield return new WaitForSeconds(.75f);
		if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyFace;
			LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyLips;
			StartCoroutine(MakeNormalFace(0.75f));
		}
		MoveClinicItems.instance.MoveItems();
	}

	/// <summary>
	/// Writes nine fixed readings half a second apart, ending at 90. It then stops the tube sound
	/// and sets the face back to neutral.
	/// </summary>
	IEnumerator ShowBPIndicator() {
		if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = OddFace;
			LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = OddLips;
		}
		SoundManager.instance.PlayTubeSound();
		int t = 40;
		BPText.text = t.ToString();
		yield return new WaitForSeconds(.5f);
		t = 80;
		BPText.text = t.ToString();
		yield return new WaitForSeconds(.5f);
		t = 60;
		BPText.text = t.ToString();
		yield return new WaitForSeconds(.5f);
		t = 35;
		BPText.text = t.ToString();
		yield return new WaitForSeconds(.5f);
		t = 61;
		BPText.text = t.ToString();
		yield return new WaitForSeconds(.5f);
		t = 50;
		BPText.text = t.ToString();
		yield return new WaitForSeconds(.5f);
		t = 80;
		BPText.text = t.ToString();
		yield return new WaitForSeconds(.5f);
		t = 84;
		BPText.text = t.ToString();
		yield return new WaitForSeconds(.5f);
		t = 90;
		BPText.text = t.ToString();
		yield return new WaitForSeconds(.5f);
		SoundManager.instance.TubeSound.Stop();
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalFace;
		LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalLips;
	}

	IEnumerator MakeChairVibrateOff() {
		yield return new WaitForSeconds (2);
		Chair.GetComponent<Animator> ().enabled = false;
	}
}
