using UnityEngine;
using System.Collections;
using UnityEngine.UI;

	public class BabyManager : MonoBehaviour {

		public GameObject CryingFace,WetNappy,BabyCryOnly,ClosedEye,NormalFaceExpression,OddFaceEXpression,DrinkMilkExpression;
		public GameObject EffectOnNappy,HappyEffect,PowderEffect;
		public GameObject NormalNappyIcon,MouthPieceIcon,MilkBottleIcon,PowderIcon;
		public GameObject GlowOnNappy,GlowInMouth;
		public GameObject MouthPieceOnMouth,MilkBottleOnMouth;
		public GameObject Toy,ToyInHand;
		public Sprite[] Toys;
		public GameObject GameCompletePanel,BackButton,Tutorial;
		public Sprite MilkTutorial, DiaperTutorial, MouthPiecetutorial, NapkinTutorial, PowderTutorial;
		int count=0;
		GameObject CurrentEyeWater;
		Vector3 NormalNappyInitPos,MouthPieceIconInitPos,MilkBottleIconInitPos;
		bool OnPowder,OnMilk,OnToy,OnTissue;
		int ObjectUsedCount = 0;
		/// <summary>
		/// Only one condition is active at a time, and a new task starts only from none. This
		/// blocks, for example, feeding while the nappy still needs changing.
		/// </summary>
		enum BabyCondition
		{
			none,
			ChangeDiaper,
			Crying,
			MouthPiece,
			DrinkMilk
		}
		BabyCondition babyCondition;
		#region Use_methods
		void Start()
		{
			// These start positions are captured before any drag, so the dragged icons can be
			// returned to them later.
			NormalNappyInitPos = NormalNappyIcon.transform.localPosition;
			MouthPieceIconInitPos = MouthPieceIcon.transform.localPosition;
			MilkBottleIconInitPos = MilkBottleIcon.transform.localPosition;
			SoundManager.instance.PlayBabyLaughSound ();
			StartCoroutine (MakeEyesClose());
			StartCoroutine (MakeNappyWet ());
		}
		#endregion
		//---------------------------------Events---------------------------\\

		/// <summary>
		/// Tissue the mouse down on button for Wiping eyewater 
		/// </summary>
		public void TissueMouseDown()  
		{
			if (babyCondition == BabyCondition.none)
			{
				babyCondition = BabyCondition.Crying;
				MouthPieceOnMouth.SetActive (false);
				SoundManager.instance.PlayBabyCrySound ();
				SoundManager.instance.BabyLaughSound.Stop ();
				// A fresh crying episode brings back tears that an earlier wipe had faded out to the
				// 0.25 that ended it. Tears that were only partly wiped keep their alpha.
				if (CryingFace.transform.GetChild (0).GetComponent<SpriteRenderer> ().color.a <= 0.25f) 
				{
					CryingFace.transform.GetChild (0).GetComponent<SpriteRenderer> ().color =new Color(1,1,1,1);
				}
				if (CryingFace.transform.GetChild (1).GetComponent<SpriteRenderer> ().color.a <= 0.25f) 
				{
					CryingFace.transform.GetChild (1).GetComponent<SpriteRenderer> ().color = new Color(1,1,1,1);
				}
				CryingFace.SetActive (true);
			}
			Tutorial.GetComponent<SpriteRenderer>().sprite = NapkinTutorial;

		}
		/// <summary>
		/// Tissue the mouse up on button .
		/// </summary>
		public void TissueMouseUp()  
		{
			Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
			// Releasing the tissue only finishes the task once both tear sprites are faded to
			// alpha 0.25 or less; an earlier release leaves the baby crying.
			if (CryingFace.transform.GetChild (0).GetComponent<SpriteRenderer> ().color.a <= 0.25f) 
			{
				if (CryingFace.transform.GetChild (1).GetComponent<SpriteRenderer> ().color.a <= 0.25f) 
				{
					if (babyCondition == BabyCondition.Crying) 
					{
						if (babyCondition == BabyCondition.Crying) 
						{
							babyCondition = BabyCondition.none;
						}
						// The laugh and happy effect play only when the nappy is dry. Otherwise
						// the diaper task keeps the baby crying.
						if (!WetNappy.activeSelf) 
						{
							SoundManager.instance.BabyCrySound.Stop ();
							SoundManager.instance.PlayBabyLaughSound ();
							StartCoroutine (MakeHappy ());
						}
						CryingFace.SetActive (false);  
						OnTissue=true;
						// This four-flag check is repeated in every handler that sets a flag,
						// because the tasks can be done in any order.
						if (OnPowder && OnToy && OnTissue && OnMilk) 
						{
							StartCoroutine (MakeGameCompletePanelOn ());
						}
					}
				}
			}
		}

		public void EyeWaterTriggerStay(GameObject coll)
		{
			if (coll.CompareTag ("TissueSingle")) 
			{
				CurrentEyeWater = GameObject.Find (PlayerPrefs.GetString ("CurrentTriggerToolName"));
				// Tears fade by half of the frame time per frame of contact, so wiping a tear from
				// alpha 1 down to the 0.25 that TissueMouseUp needs takes about 1.5 seconds of
				// contact (0.75 / 0.5). The target is found by the name stored under
				// "CurrentTriggerToolName", which must name an active object, or Find returns null
				// and the next line throws.
				CurrentEyeWater.GetComponent<SpriteRenderer> ().color -= new Color (0f, 0f, 0f, Time.smoothDeltaTime*0.5f);
				Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
			}
		}
		/// <summary>
		/// Diaper the mouse down changeing diaper button.
		/// </summary>
		public void DiaperMouseDown()   
		{
			if (babyCondition == BabyCondition.none)
			{
				babyCondition = BabyCondition.ChangeDiaper;
				SoundManager.instance.PlayBabyCrySound ();
				SoundManager.instance.BabyLaughSound.Stop ();
				CryingFace.SetActive (false);
				BabyCryOnly.SetActive (true);
				MouthPieceOnMouth.SetActive (false);
				WetNappy.SetActive (true);
				GlowOnNappy.SetActive (true);
			}
			Tutorial.GetComponent<SpriteRenderer>().sprite = DiaperTutorial;

		}
		/// <summary>
		/// Diaper the trigger enter collider enter
		/// </summary>
		/// <param name="coll">Coll.</param>
		public void DiaperTriggerEnter(GameObject coll) 
		{
			if (coll.CompareTag ("NappyCollider")) 
			{
				if (babyCondition == BabyCondition.ChangeDiaper) 
				{
					SoundManager.instance.PlayBabyLaughSound ();
					SoundManager.instance.BabyCrySound.Stop ();
					GlowOnNappy.SetActive (false);
					StartCoroutine (ChangeDiaper ());
					Tutorial.GetComponent<SpriteRenderer>().sprite = null; 
				}
			}
		}
		/// <summary>
		/// Mouth the piece mouse down button of mouth piece. 
		/// </summary>
		public void MouthPieceMouseDown()   
		{
			GlowInMouth.SetActive (true);
			// The icon's first child is hidden while dragging and shown again on release.
			MouthPieceIcon.transform.GetChild (0).gameObject.SetActive(false);
			Tutorial.GetComponent<SpriteRenderer>().sprite = MouthPiecetutorial;
		}
		/// <summary>
		/// Mouth the piece mouse up
		/// </summary>
		public void MouthPieceMouseUp()   
		{
			GlowInMouth.SetActive (false);
			MouthPieceIcon.transform.GetChild (0).gameObject.SetActive(true);
			Tutorial.GetComponent<SpriteRenderer>().sprite =null; 
		}
		/// <summary>
		/// Mouth the piece trigger enter collide with face.
		/// </summary>
		/// <param name="coll">Coll.</param>
		public void MouthPieceTriggerEnter(GameObject coll)   
		{
			if (coll.CompareTag ("FaceCollider")) 
			{
				if (babyCondition == BabyCondition.none)
				{
					GlowInMouth.SetActive (false);
					StartCoroutine (MakeMouthPieceAvailable ());
					Tutorial.GetComponent<SpriteRenderer>().sprite =null; 
				}
			}
		}
		/// <summary>
		/// Toy the mouse down button click of Toy to Refresh icon and play the sound.
		/// </summary>
		public void ToyMouseDown()   
		{
			if (count >= Toys.Length) 
			{
				count = 0;
			}
			Toy.GetComponent<SpriteRenderer> ().sprite = Toys [count];
			if (count - 1 >= 0) 
			{
				ToyInHand.GetComponent<SpriteRenderer> ().sprite = Toys [count - 1];
			} 
			else 
			{
				// With count at 0 the hand shows Toys[1], so Toys needs at least two sprites. With
				// three toys, the (Toy, hand) pairs are (0,1), (1,0), (2,1), then they wrap.
				ToyInHand.GetComponent<SpriteRenderer> ().sprite = Toys [count + 1];
			}
			count = count + 1;
			if (!SoundManager.instance.BabyCrySound.isPlaying)
			{
				SoundManager.instance.PlayBabyLaughSound ();
				StartCoroutine (ChangeFaceToOdd());
			}
			OnToy=true;

			if (OnPowder && OnToy && OnTissue && OnMilk) 
			{
				StartCoroutine (MakeGameCompletePanelOn ());
			}


		}
		/// <summary>
		/// Milk the mouse down button of milk bottle to record the change icon mouse down. 
		/// </summary>
		public void MilkMouseDown()  
		{
			GlowInMouth.SetActive (true);
			Tutorial.GetComponent<SpriteRenderer>().sprite = MilkTutorial;
		}
		/// <summary>
		/// Milk the mouse up.
		/// </summary>
		public void MilkMouseUp()  
		{
			GlowInMouth.SetActive (false);
			Tutorial.GetComponent<SpriteRenderer>().sprite =null; 

		}
		/// <summary>
		/// Milk the trigger enter collide with face.
		/// </summary>
		/// <param name="coll">Coll.</param>
		public void MilkTriggerEnter(GameObject coll)   
		{

			if (coll.CompareTag ("FaceCollider")) 
			{
				if (babyCondition == BabyCondition.none)
				{
					GlowInMouth.SetActive (false);
					StartCoroutine (MakeDrinkMilk ());
					Tutorial.GetComponent<SpriteRenderer>().sprite =null; 
					OnMilk=true;
				}
			}

			if (OnPowder && OnToy && OnTissue && OnMilk) 
			{
				StartCoroutine (MakeGameCompletePanelOn ());
			}
		}
		/// <summary>
		/// Powder the mouse down button Powder used for sweetenning to Powder of baby.
		/// </summary>
		public void PowderMouseDown()  
		{
			SoundManager.instance.PlayPowderSound ();
			PowderEffect.SetActive (true);
			// The powder icon tilts to 120 degrees while pouring and returns to 30 at rest.
			PowderIcon.transform.localEulerAngles = new Vector3 (0, 0, 120);
			Tutorial.GetComponent<SpriteRenderer>().sprite = PowderTutorial;
		}
		/// <summary>
		/// Powder the mouse up.
		/// </summary>
		public void PowderMouseUp()   
		{
			SoundManager.instance.PowderSound.Stop ();
			PowderEffect.SetActive (false);
			PowderIcon.transform.localEulerAngles = new Vector3 (0, 0, 30);
			OnPowder=true;
			if (GamePlay.levelNo == 18) 
			{
				StartCoroutine (GamePlay.instance.ILevelUp(0));
			}
			if (OnPowder && OnToy && OnTissue && OnMilk) {
				StartCoroutine (MakeGameCompletePanelOn ());
			}
			Tutorial.GetComponent<SpriteRenderer>().sprite =null; 
		}
		/// <summary>
		/// Backs the button mouse down.
		/// </summary>
		public void BackButtonMouseDown()  
		{
			SoundManager.instance.PlayButtonSound ();
			SoundManager.instance.BabyCrySound.Stop ();
			Application.LoadLevelAsync (1);

		}
		#region Used_Ienumerators

		/// <summary>
		/// Makes the nappy wet function with a intervel of 10 second after every 10 second function will call itself to make nappy wet
		/// </summary>
		IEnumerator MakeNappyWet()   
		{
			yield return new WaitForSeconds (10);
			if (WetNappy.activeSelf == false) 
			{
				if (babyCondition == BabyCondition.none)
				{
					babyCondition = BabyCondition.ChangeDiaper;
					SoundManager.instance.PlayBabyCrySound ();
					SoundManager.instance.BabyLaughSound.Stop ();
					MouthPieceOnMouth.SetActive (false);
					WetNappy.SetActive (true);
					BabyCryOnly.SetActive (true);
					GlowOnNappy.SetActive (true);
				}
			}
			// The 10-second timer restarts every time, even when the nappy is already wet or
			// another task is running when it fires.
			StartCoroutine (MakeNappyWet ());
		}
		/// <summary>
		/// Makes the eyes close function with a intervel of 3 second after every 03 second function will call itself to make eye close.
		/// </summary>
		IEnumerator MakeEyesClose()   
		{
			yield return new WaitForSeconds (3);
			Debug.LogError("OutsideCry");
			if (NormalFaceExpression.activeSelf==true && ClosedEye.activeSelf==false) 
			{
				Debug.LogError("InsideCry");
				ClosedEye.SetActive (true);
				yield return new WaitForSeconds (0.2f);
				ClosedEye.SetActive (false);

			}
			// Restarts unconditionally, so the blink loop runs until the coroutine is stopped. It
			// blinks for 0.2 seconds every 3 seconds, and only while the normal face shows.
			StartCoroutine (MakeEyesClose ());
		}
		/// <summary>
		/// Makes the game complete panel on.
		/// </summary>
		IEnumerator MakeGameCompletePanelOn()   
		{
			yield return new WaitForSeconds (0.5f);
			GameCompletePanel.SetActive (true);
		}
		/// <summary>
		/// Changes the face to odd when sound of toy played.
		/// </summary>
		IEnumerator ChangeFaceToOdd()   
		{
			OddFaceEXpression.SetActive (true);
			NormalFaceExpression.SetActive (false);
			yield return new WaitForSeconds (0.5f);
			OddFaceEXpression.SetActive (false);
			NormalFaceExpression.SetActive (true);
		}

		/// <summary>
		/// Makes the drink milk refreshing icons and making his drinking condition to drink milk 
		/// </summary>
		IEnumerator MakeDrinkMilk()  
		{
			DrinkMilkExpression.SetActive (true); 
			NormalFaceExpression.SetActive (false);
			// Holds the DrinkMilk condition for 3 seconds, and during that time no other task can
			// start.
			babyCondition = BabyCondition.DrinkMilk;
			MilkBottleIcon.SetActive(false);
			MilkBottleOnMouth.SetActive (true);
			// The icon snaps back to its start slot while hidden, so it reappears there after the
			// drag.
			MilkBottleIcon.transform.localPosition = MilkBottleIconInitPos;
			SoundManager.instance.PlayDrinkMilkSound ();
			yield return new WaitForSeconds (3);
			MilkBottleIcon.SetActive(true);
			MilkBottleOnMouth.SetActive (false);
			babyCondition = BabyCondition.none;  
			DrinkMilkExpression.SetActive (false);    
			NormalFaceExpression.SetActive (true);
			SoundManager.instance.MilkDrinkSound.Stop ();
			if (GamePlay.levelNo == 16) 
			{
				StartCoroutine (GamePlay.instance.ILevelUp (0));
			}
		}
		/// <summary>
		/// Makes the mouth piece available refreshing icons and making his drinking condition to drink mouth piece 
		/// </summary>
		IEnumerator MakeMouthPieceAvailable()  
		{
			babyCondition = BabyCondition.MouthPiece;
			MouthPieceOnMouth.SetActive (true);
			MouthPieceIcon.SetActive(false);
			MouthPieceIcon.transform.localPosition = MouthPieceIconInitPos;
			SoundManager.instance.PlayBabyMouthPieceSound ();
			yield return new WaitForSeconds (3.5f);
			MouthPieceOnMouth.SetActive (false);
			MouthPieceIcon.SetActive(true);
			babyCondition = BabyCondition.none;
			if (GamePlay.levelNo == 19)
			{
				StartCoroutine (GamePlay.instance.ILevelUp (0));
			}
		}
		/// <summary>
		/// Changes the diaper by refreshing icon and condition.
		/// </summary>
		IEnumerator ChangeDiaper() 
		{
			SoundManager.instance.BabyCrySound.Stop ();
			SoundManager.instance.PlayBabyLaughSound ();
			WetNappy.SetActive (false);
			NormalNappyIcon.SetActive (false);
			NormalNappyIcon.transform.localPosition = NormalNappyInitPos;
			BabyCryOnly.SetActive (false);
			ClosedEye.SetActive (true);
			EffectOnNappy.SetActive (true);
			yield return new WaitForSeconds (0.25f);
			ClosedEye.SetActive (false);
			BabyCryOnly.SetActive (false);
			yield return new WaitForSeconds (0.75f);
			NormalNappyIcon.SetActive (true);
			yield return new WaitForSeconds (0.75f);
			EffectOnNappy.SetActive (false);
			// Clears only its own condition, so a condition set during the animation is left
			// alone.
			if (babyCondition == BabyCondition.ChangeDiaper) {
				babyCondition = BabyCondition.none;
			}
			if (GamePlay.levelNo == 20) 
			{
				StartCoroutine (GamePlay.instance.ILevelUp (0));
			}
				
		}
		/// <summary>
		/// Makes the baby happy on removing of Tears
		/// </summary>
		IEnumerator MakeHappy()   
		{
			HappyEffect.SetActive (true);
			yield return new WaitForSeconds (2);
			HappyEffect.SetActive (false);
			// Each task advances only its matching level: 16 milk, 17 tears, 18 powder, 19 mouth
			// piece, 20 diaper.
			if (GamePlay.levelNo == 17) 
			{
				StartCoroutine (GamePlay.instance.ILevelUp (0));
			}
		}
		#endregion
	}
