/*
 * Runs a care scene set in a home and a kitchen. Input callbacks from draggable props (headphones,
 * cake, pill, fruit, juice glass, apple, belly) swap the character's face and lip sprites, toggle
 * tutorial glows and hint sprites, and start coroutines that reset props or move the juice
 * sequence along. HandIconOnBasketEnablerCount is shared by the cake, pill and iPod-off paths; at
 * 3 it either levels up (levels 14 and 8) or shows the hand hint over the basket. The juice path
 * runs in order: fruit into the machine, tap the machine, wait for the pour, drag the glass to the
 * face, then DrinkJuice shows the check-up panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using System.Collections.Generic;
using System.Xml.Serialization;
using Debug = UnityEngine.Debug;

public class HomeScreenManager : MonoBehaviour {
	public GameObject HeadPhoneOnTable;
	public GameObject iPodOnTable;
	public GameObject HeadPhoneOnBelly;
	public GameObject iPodSystemPanel;

	public GameObject CakePastryOnTable;
	public GameObject MedicinePill;

	public GameObject iPodNextPressed;
	public GameObject iPodBackPressed;
	public GameObject iPodVolumeUpPressed;
	public GameObject iPodVolumeDownPressed;
	public GameObject[] VolumeBar;

	//-----------------------

	public GameObject[] Fruits;

	public GameObject JuiceInMachine;
	public GameObject GlassParent;
	public GameObject JuiceInGlass;
	public GameObject JuiceLid;
	public GameObject GlassDrink;
	public GameObject MixtureMachineParent;

	public GameObject HomeScreenBG;
	public GameObject KitchenScreenBG;
	public GameObject TableStaffs;
	public GameObject KitchenStaffs;
	public GameObject MomInHome;
	public GameObject MomInKitchen;
	public GameObject Lips;

	public Vector3 GlassParentDrinkpos;
	public BoxCollider2D FruitBasketCollider;

	public GameObject FadeInOut;
	public GameObject AppleInHand;

	public GameObject HandIconJuiceGlass;

	public GameObject TutorialGlowInBelly;
	public GameObject TutorialGlowInMouth;
	public GameObject TutorialGlowInJuiceMachine;

	//-------------------

	public GameObject FaceExpressionObj;
	public GameObject LipsExpressionObj;
	public Sprite NormalFace;
	public Sprite BigSmileyFace;
	public Sprite DrinkFace;
	public Sprite OddFace;
	public Sprite NormalSmileyFace;

	public Sprite NormalLips;
	public Sprite BigSmileyLips;
	public Sprite DrinkLips;
	public Sprite OddLips;
	public Sprite NormalSmileyLips;

	//-------------------
	public GameObject HandIcon;
	public GameObject NeedCheckUpPanel;
	public GameObject ClosedEye;
	public GameObject[] SlicedFruits;
	/// <summary>
	/// Local positions for the single shared HandIcon: the basket spot is used once three
	/// activities are done at home, and the machine spot is set on entering the kitchen.
	/// </summary>
	public Vector3 HandIconOnBasketPos;
	public Vector3 HandIconOnMixtureMachinePos;

	public GameObject Tutorial;
	public Sprite MedicinePillTutorial;
	public Sprite CakePastryTutorial;
	public Sprite HeadPhoneTutorial;
	public Sprite FruitInBasketTutorial;

	//------------------
	Vector3 CakePastryInitPos;
	/// <summary>
	/// Captured in Start, so an eaten or used prop can snap back to where it was placed in the
	/// scene.
	/// </summary>
	Vector3 MedicinePillInitPos;
	Vector3 HeadPhoneOnTableInitPos;
	/// <summary>
	/// Index of the next entry in SlicedFruits to show; it only grows, one step per fruit dropped
	/// on the machine.
	/// </summary>
	int FruitCount;
	/// <summary>
	/// Shared by the cake, pill and iPod-off paths; each success adds one, and
	/// EnableHandIconOnbasket resets it to 0.
	/// </summary>
	int HandIconOnBasketEnablerCount;

	//------------------

	IEnumerator Start() {
		// The fade overlay covers the scene for 2 seconds, then its animator is disabled and it is
		// hidden. Level 2 swaps in the kitchen background and props, but MomInHome stays active
		// either way.
		FadeInOut.SetActive (true);
		if (GamePlay.levelNo == 2) {
			HomeScreenBG.SetActive (false);
			KitchenScreenBG.SetActive (true);
			TableStaffs.SetActive (false);
			KitchenStaffs.SetActive (true);
		} else {
			HomeScreenBG.SetActive (true);
			KitchenScreenBG.SetActive (false);
			TableStaffs.SetActive (true);
			KitchenStaffs.SetActive (false);
		}
		MomInHome.SetActive (true);
		MomInKitchen.SetActive (false);


		// Read before any drag can move these props, so the reset coroutines return them to their
		// layout positions.
		CakePastryInitPos = CakePastryOnTable.transform.localPosition;
		MedicinePillInitPos = MedicinePill.transform.localPosition;
		HeadPhoneOnTableInitPos = HeadPhoneOnTable.transform.localPosition;

		yield return new WaitForSeconds (2f);
		FadeInOut.GetComponent<Animator>().enabled = false;
		FadeInOut.SetActive (false);
	}

	void EnableHandIconOnbasket() {

		// The position is always updated, but the hint only appears while the home view is active;
		// resetting the counter means three more completions are needed before it can trigger
		// again.
		HandIcon.transform.localPosition = HandIconOnBasketPos;
		if (MomInHome.activeSelf) {
			HandIcon.SetActive (true);
		}
		HandIconOnBasketEnablerCount = 0;

	}
//------------------ Head phone Mouse Down , Up , Trigger Enter
	public void HeadPhoneMouseDown () {
		TutorialGlowInBelly.SetActive (true);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = HeadPhoneTutorial;
	}
	public void HeadPhoneMouseUp () {
		TutorialGlowInBelly.SetActive (false);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
	}
	public void HeadPhoneMouseDrag () {
		
	}

	public void HeadPhoneCollisionEnter() {
	}
	public void HeadPhoneTriggerEnter (GameObject coll) {
		// Only the belly counts; a drop on any other collider leaves the glow and hint showing
		// until HeadPhoneMouseUp.
		if (coll.CompareTag ("BellyCollider")) {
			TutorialGlowInBelly.SetActive (false);
			StartCoroutine (MakeiPodSystemOn ());
			Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
		}
	}

//------------------- Cake Pastry Mouse Down , Up and Trigger Enter
	public void CakePastryMouseDown () {
		TutorialGlowInMouth.SetActive (true);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = CakePastryTutorial;
	}
	public void CakePastryMouseUp () {
		TutorialGlowInMouth.SetActive (false);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
	}
	public void CakePastryMouseDrag () {

	}

	public void CakePastryTriggerEnter (GameObject coll) {
		if (coll.CompareTag ("FaceCollider")) {
			TutorialGlowInMouth.SetActive (false);
			StartCoroutine (MakeCakePastryEat ());
			// Reactions only start from NormalFace, so a cake fed while another expression is
			// still showing plays the eat coroutine but does not count toward the three.
			if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
				FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyFace;
				LipsExpressionObj.GetComponent<SpriteRenderer> ().sprite = NormalSmileyLips;
				StartCoroutine (MakeNormalFace (0.75f));

				HandIconOnBasketEnablerCount++;
				// On level 14, the third counted cake levels up, for example counter 0→1→2→3 on
				// three feeds, each made after the face has returned to normal.
				if (HandIconOnBasketEnablerCount >= 3 && GamePlay.levelNo == 14) {
					StartCoroutine (GamePlay.instance.ILevelUp (0));
				}
			}
			Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
		}
	}


//---------------- Medicine Pill Mouse Down , Up and Trigger Enter
	public void MedicinePillMouseDown () {
		TutorialGlowInMouth.SetActive (true);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = MedicinePillTutorial;
	}
	public void MedicinePillMouseUp () {
		TutorialGlowInMouth.SetActive (false);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
	}
	public void MedicinePillMouseDrag () {

	}
	public void MedicinePillTriggerEnter (GameObject coll) {
		// The PlayerPrefs key must read "MedicinePillToEat". It is set to "none" at once, so
		// further trigger enters fail this check until the key is set again.
		if (coll.CompareTag ("FaceCollider") && PlayerPrefs.GetString("CurrentTriggerToolName")== "MedicinePillToEat") {
			
			PlayerPrefs.SetString("CurrentTriggerToolName","none");
			SoundManager.instance.PlayMedicinePillSound ();
			TutorialGlowInMouth.SetActive (false);
			StartCoroutine (MakeMedicinePillEat ());
			if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
				FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = OddFace;
				LipsExpressionObj.GetComponent<SpriteRenderer> ().sprite = OddLips;
				StartCoroutine (MakeNormalFace (0.75f));
			}
			// Unlike the cake, the count here goes up whatever expression is showing; on level 8,
			// three swallowed pills level up.
			HandIconOnBasketEnablerCount++;
			if (HandIconOnBasketEnablerCount >= 3 && GamePlay.levelNo == 8) {
				StartCoroutine (GamePlay.instance.ILevelUp (0));
			}
			Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
		}
	}

	//-------------------- i Pod Systems
	public void iPodNextMouseDown () {
		iPodNextPressed.SetActive (true);
		// Next passes 1, previous passes -1, and switching on passes 0 to PlayRhymesSound.
		SoundManager.instance.PlayRhymesSound (1);
	}
	public void iPodNextMouseUp () {
		iPodNextPressed.SetActive (false);
	}
	public void iPodPreviousMouseDown () {
		iPodBackPressed.SetActive (true);
		SoundManager.instance.PlayRhymesSound (-1);
	}
	public void iPodPreviousMouseUp () {
		iPodBackPressed.SetActive (false);
	}
	public void iPodVolumeUpMouseDown () {
		iPodVolumeUpPressed.SetActive (true);
		// Volume moves in steps of 0.2, and the lit bars are indices 0..round(volume/0.2), capped
		// at index 4. Example: 0.6 becomes 0.8, active = 4, and bars 0–4 light before i = 5 breaks
		// the loop.
		SoundManager.instance.RhymesSound.volume += 0.2f;
		int active = Mathf.RoundToInt (SoundManager.instance.RhymesSound.volume / 0.2f);
		foreach(GameObject bar in VolumeBar) {
			bar.SetActive (false);
		}
		for(int i = 0; i <= active; i++) {
			if (i >= 5) {
				break;
			}
			VolumeBar [i].SetActive (true);
		}
	}
	public void iPodVolumeUpMouseUp () {
		iPodVolumeUpPressed.SetActive (false);
	}
	public void iPodVolumeDownMouseDown () {
		iPodVolumeDownPressed.SetActive (true);
		// The same mapping as volume up, without the cap at 5 bars. Example: 0.4 becomes 0.2,
		// active = 1, and bars 0 and 1 light.
		SoundManager.instance.RhymesSound.volume -= 0.2f;
		int active = Mathf.RoundToInt (SoundManager.instance.RhymesSound.volume / 0.2f);
		foreach(GameObject bar in VolumeBar) {
			bar.SetActive (false);
		}
		for(int i = 0; i <= active; i++) {
			VolumeBar [i].SetActive (true);
		}
	}
	public void iPodVolumeDownMouseUp () {
		iPodVolumeDownPressed.SetActive (false);
	}

	public void iPodStopMouseDown () {
		StartCoroutine (MakeiPodSystemOff ());
		// Stopping the music levels up straight away, with no check on the level number.
		StartCoroutine(GamePlay.instance.ILevelUp (0));
	}

	//--------------- Juice Drink Fruit Mouse Down and Up
	public void FruitMouseDown () {
		TutorialGlowInJuiceMachine.SetActive (true);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = FruitInBasketTutorial;
	}
	public void FruitMouseUp () {
		TutorialGlowInJuiceMachine.SetActive (false);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
	}

	public void FruitTriggerEnter (GameObject coll) {
		if (coll.CompareTag ("MixtureMachine")) {

			// The dragged fruit is found by the object name stored under "CurrentToolName" and
			// hidden. The hint sprite is cleared whatever the fruit hit.
			GameObject.Find (PlayerPrefs.GetString("CurrentToolName")).SetActive (false);
			TutorialGlowInJuiceMachine.SetActive (false);
			StartCoroutine(MakeJuiceInMachine (coll));
		}
		Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
	}
		
	public void MixtureMachineMouseDown () {
		
		// Only valid after MakeJuiceInMachine re-enables the machine collider. Disabling that
		// collider again stops a second tap from restarting the pour.
		HandIcon.SetActive (false);
		foreach(GameObject Fruit in SlicedFruits) {
			Fruit.SetActive (false);
		}
		MixtureMachineParent.GetComponent<Animator> ().enabled = true;
		MixtureMachineParent.GetComponent<Animator> ().SetBool ("TouchedOnMixture", true);
		MixtureMachineParent.GetComponent<BoxCollider2D> ().enabled = false;
		GlassParent.GetComponent<Animator> ().enabled = true;
		StartCoroutine (EnableGlassToDrink ());
		if (GamePlay.levelNo == 2) {
			// On level 2, tapping the machine is the goal, so the level-up starts here with
			// argument 5, running alongside the pour.
			StartCoroutine (GamePlay.instance.ILevelUp (5));
		}
	}

	public void FruitBasketMouseDown () {
		SoundManager.instance.PlayButtonSound ();
		// The fade animator is re-enabled to replay the transition that Start switched off.
		FadeInOut.GetComponent<Animator>().enabled = true;
		FadeInOut.SetActive (true);
		HomeScreenBG.SetActive (false);
		KitchenScreenBG.SetActive (true);
		TableStaffs.SetActive (false);
		KitchenStaffs.SetActive (true);
		MomInHome.SetActive (false);
		MomInKitchen.SetActive (true);

		// The hint is moved to the machine but stays hidden until MakeJuiceInMachine finishes
		// juicing.
		HandIcon.SetActive (false);
		HandIcon.transform.localPosition = HandIconOnMixtureMachinePos;
	}

	//---------------- Juice In Glass Mouse Down and Up
	public void JuiceGlassMouseDown () {
		Debug.Log ("DD");
		TutorialGlowInMouth.SetActive (true);
		// The animator is disabled so that it does not override the drag scale. The glass shrinks
		// to 0.7 while held, and MakeJuiceGlassBigger later multiplies by 1.43 (0.7 × 1.43 ≈ 1.0)
		// to restore it.
		GlassParent.GetComponent<Animator> ().enabled = false;
		JuiceInGlass.GetComponent<SpriteRenderer> ().color = new Color(1f,1f,1f,1f);
		GlassParent.transform.localScale *= 0.7f;
		if (HandIconJuiceGlass) {
			HandIconJuiceGlass.SetActive (false);
		}
	}
	public void JuiceGlassMouseUp () {
		TutorialGlowInMouth.SetActive (false);
		StartCoroutine (MakeJuiceGlassBigger ());
		// After JuiceGlassTriggerEnter destroys the icon, Unity's overloaded truth test reports it
		// as missing, so it is not shown again.
		if (HandIconJuiceGlass) {
			HandIconJuiceGlass.SetActive (true);
		}
	}
	public void JuiceGlassTriggerEnter (GameObject coll) {
		Debug.Log ("JuiceFace");
		if (coll.CompareTag ("FaceCollider")) {
			TutorialGlowInMouth.SetActive (false);
			// Clearing Draggable keeps MakeJuiceGlassBigger from regrowing the glass once it has
			// reached the face.
			GlassParent.GetComponent<ToolButton> ().Draggable = false;
			Debug.Log ("JuiceFace121212");

			Destroy (HandIconJuiceGlass.gameObject);

			StartCoroutine (DrinkJuice ());
			
		}
	}

//-------------- Apple Eat
	public void AppleInHandMouseDown () {
		// The apple vanishes for 1.5 seconds with its collider off, so it cannot be eaten again
		// until it returns.
		StartCoroutine (MakeAppleDisappear ());
		if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = DrinkFace;
			LipsExpressionObj.GetComponent<SpriteRenderer> ().sprite = DrinkLips;
			StartCoroutine (MakeNormalFace (0.75f));
		}
	}

//---------------- Belly Collider
	public void BellyColliderForFaceExpressionMouseDown () {
		// Belly taps only react from the idle face and hold the big smile longer (1.75 s) than the
		// other reactions.
		if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
			SoundManager.instance.PlayBellySound ();
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = BigSmileyFace;
			LipsExpressionObj.GetComponent<SpriteRenderer> ().sprite = BigSmileyLips;
			StartCoroutine (MakeNormalFace (1.75f));
		}
	}

//------------ Button Methods
	//------ Extras
	public void TestMouseDown(){
	}
	public void TestMouseUp() {
	}
	public void TestMouseDrag() {
	}
	public void BackButtonMouseDown(){
		SoundManager.instance.PlayButtonSound ();
		// The scene index for Back depends on which view is active: 1 from the home view, 2 from
		// the kitchen.
		if (MomInHome.activeSelf) {
			Application.LoadLevelAsync (1);
		} else {
			Application.LoadLevelAsync (2);
		}
	}
	public void PlayButtonMouseDown () {
		SoundManager.instance.PlayButtonSound ();
		Application.LoadLevelAsync(3);
	}

	IEnumerator MakeNormalFace(float timer) {
		// Other handlers treat NormalFace as idle and only react from it, so a new reaction waits
		// until this timer restores it. When calls overlap, the first timer to finish resets the
		// face.
		ClosedEye.SetActive (false);
		yield return new WaitForSeconds (timer);
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalFace;
		LipsExpressionObj.GetComponent<SpriteRenderer> ().sprite = NormalLips;
	}

//----------------------- Sub Methods
	IEnumerator MakeAppleDisappear() {
		SoundManager.instance.PlayAppleEatSound ();
		AppleInHand.SetActive (false);
		AppleInHand.GetComponent<BoxCollider2D> ().enabled = false;
		yield return new WaitForSeconds (1.50f);
		AppleInHand.SetActive (true);
		AppleInHand.GetComponent<BoxCollider2D> ().enabled = true;
	}

	IEnumerator MakeiPodSystemOn() {
		
		// The headphones are hidden but also returned to their start position with sortingOrder
		// -10, ready for MakeiPodSystemOff to show them again. Turning the basket collider off
		// stops a move to the kitchen while music plays.
		SoundManager.instance.BackGroundMusic.Stop ();
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyFace;
		LipsExpressionObj.GetComponent<SpriteRenderer> ().sprite = NormalSmileyLips;
		iPodSystemPanel.GetComponent<Animator>().SetBool ("SwitchOff", false);
		HeadPhoneOnTable.SetActive (false);
		iPodOnTable.SetActive (false);
		HeadPhoneOnBelly.SetActive (true);
		iPodSystemPanel.SetActive (true);
		SoundManager.instance.PlayRhymesSound (0);
		HeadPhoneOnTable.transform.localPosition = HeadPhoneOnTableInitPos;
		HeadPhoneOnTable.GetComponent<SpriteRenderer> ().sortingOrder = -10;
		FruitBasketCollider.enabled = false;
		yield return new WaitForSeconds (0.75f);



	}

	IEnumerator MakeiPodSystemOff() {
		// The panel gets 0.5 s to play its switch-off animation before it is hidden. The second
		// 0.5 s wait delays the counter, whose third success shows the basket hint.
		SoundManager.instance.PlayBackgroundMusic ();

		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalFace;
		LipsExpressionObj.GetComponent<SpriteRenderer> ().sprite = NormalLips;
		iPodSystemPanel.GetComponent<Animator>().SetBool ("SwitchOff", true);
		HeadPhoneOnBelly.SetActive (false);
		SoundManager.instance.RhymesSound.Stop ();
		yield return new WaitForSeconds (0.5f);
		HeadPhoneOnTable.SetActive (true);
		iPodOnTable.SetActive (true);
		FruitBasketCollider.enabled = true;
		iPodSystemPanel.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		HandIconOnBasketEnablerCount++;
		if (HandIconOnBasketEnablerCount >= 3) {
			EnableHandIconOnbasket ();
		}
	}

	IEnumerator MakeCakePastryEat () {
		// The cake is hidden and reset first, then reappears on the table after 0.75 s, with the
		// voice line.
		CakePastryOnTable.SetActive (false);
		CakePastryOnTable.transform.localPosition = CakePastryInitPos;
		yield return new WaitForSeconds (0.75f);
		SoundManager.instance.PlayDeliciousVoiceSound ();
		CakePastryOnTable.SetActive (true);
	}
	IEnumerator MakeMedicinePillEat () {
		
		MedicinePill.SetActive (false);
		MedicinePill.transform.localPosition = MedicinePillInitPos;
		yield return new WaitForSeconds (0.75f);

		MedicinePill.SetActive (true);
	}


	IEnumerator MakeJuiceInMachine (GameObject Mixture) {
		// Each drop shows the next slice; once FruitCount equals Fruits.Length, juicing starts.
		// Example: with 3 fruits, drops show slices 0, 1 and 2, and the third drop starts the
		// machine.
		yield return new WaitForSeconds (0.05f);
		Debug.Log (FruitCount);
		SlicedFruits [FruitCount].SetActive (true);
		SoundManager.instance.PlayTickSound ();
		FruitCount++;
		if (FruitCount >= Fruits.Length) {

			SoundManager.instance.PlayMixtureMachineSound ();
			Debug.Log ("StartJuicing");
			JuiceLid.SetActive (true);
			// Mixture is the collider object, and its parent holds the animator. That animator is
			// switched on and off within this frame, and the parent's rotation is then zeroed, so
			// the machine ends level, with the juice height set to 0.66.
			Mixture.transform.parent.gameObject.GetComponent<Animator> ().enabled = true;
			Debug.Log ("Here");
			Vector3 TargetScale = new Vector3 (JuiceInMachine.transform.localScale.x, 0.66f, JuiceInMachine.transform.localScale.z); 
			Debug.Log ("Here");
			Mixture.transform.parent.gameObject.GetComponent<Animator> ().enabled = false;
			JuiceInMachine.transform.localScale = TargetScale;
			Mixture.transform.parent.gameObject.transform.localEulerAngles = Vector3.zero;
			SlicedFruits [SlicedFruits.Length - 1].SetActive (false);
			yield return new WaitForSeconds (1);
			Debug.Log ("Here");
			// After one second the glass appears and the machine collider is re-enabled, so the
			// next tap goes to MixtureMachineMouseDown.
			GlassParent.SetActive (true);

			SoundManager.instance.MixtureMachineSound.Stop ();

			HandIcon.SetActive (true);
			MixtureMachineParent.GetComponent<BoxCollider2D> ().enabled = true;

		}
	}

	IEnumerator EnableGlassToDrink() {
		// The glass only becomes draggable after the one-second delay and the three-second pour
		// sound.
		yield return new WaitForSeconds (1);
		SoundManager.instance.PlayJuicePourSound ();
		yield return new WaitForSeconds (3);
		SoundManager.instance.JuicePourSound.Stop ();
		GlassParent.GetComponent<BoxCollider2D> ().enabled = true;
		HandIconJuiceGlass.SetActive (true);

	}
	IEnumerator MakeJuiceGlassBigger() {
		// Draggable is checked after a short wait, so a glass already given to the face keeps its
		// shrunken scale.
		yield return new WaitForSeconds (0.05f);
		if (GlassParent.GetComponent<ToolButton>().Draggable) {
			GlassParent.transform.localScale *= 1.43f;
		}
	}

	/// <summary>
	/// Shows the drinking face and the lip animation for 2.5 s, then records PlayedHomeScene as
	/// "Yes" in PlayerPrefs, hides the kitchen props and opens the check-up panel.
	/// </summary>
	IEnumerator DrinkJuice() {
		yield return new WaitForSeconds (0.05f);
		Debug.Log ("Drinks");
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = DrinkFace;
		LipsExpressionObj.GetComponent<SpriteRenderer> ().sprite = DrinkLips;
		Lips.GetComponent<Animator>().enabled = true;
		SoundManager.instance.PlayJuiceDrinkSound ();
		GlassDrink.SetActive (true);
		GlassParent.SetActive (false);
		yield return new WaitForSeconds (2);
		yield return new WaitForSeconds (0.5f);
		PlayerPrefs.SetString ("PlayedHomeScene", "Yes");

		GlassDrink.SetActive (false);
		AppleInHand.SetActive (false);
		NeedCheckUpPanel.SetActive (true);
		KitchenStaffs.SetActive (false);
		SoundManager.instance.JuiceDrinkSound.Stop ();
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyFace;
		LipsExpressionObj.GetComponent<SpriteRenderer> ().sprite = NormalSmileyLips;

	}
}
