/*
 * Steps the player through tutorial tips, where each Tips entry pairs a scene item and a UI
 * element with its tip text. Start shows the first entry. Next hides a finished entry's item after
 * a delay, then shows the following entry or starts the level once the last one is done. Last does
 * the same hiding but starts the level itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Invector.CharacterController;


public class Tutorial : MonoBehaviour {

	[Separator("Tutorials")]
	public Tips[] guide = new Tips[2];

	[Separator("Buttons")]
	public GameObject[] GroundButtons;
	public GameObject[] FlyButtons;

	public Text txtTip;
	public static Tutorial instance;
	int counter =0;

	vThirdPersonController player;

	[System.Serializable]
	public class Tips
	{
		public GameObject item;
		public GameObject UI_Element;
		public string tutorialTip;
		/// <summary>
		/// True until an entry is first handled; clearing it makes repeated Next or Last calls for
		/// the same index do nothing.
		/// </summary>
		public bool clear = true;
	}

	void Start () {

		player = FindObjectOfType(typeof(vThirdPersonController)) as vThirdPersonController;
		instance = this;

		// guide must hold at least one entry, with item and UI_Element set.
		guide[counter].item.SetActive(true);
		guide[counter].UI_Element.SetActive(true);
		txtTip.text = guide[counter].tutorialTip;

	}
	
	// Update is called once per frame
	void Update () {

	}

	IEnumerator IWaitButtons()
	{
		yield return new WaitForSeconds(0.1f);

		for(int i=0;i<FlyButtons.Length;i++)
		{
			FlyButtons[i].GetComponent<UnityStandardAssets.CrossPlatformInput.ButtonHandler>().SetUpState();
			FlyButtons[i].SetActive(false);

		}

	}

	public void Next(int index)
	{
		StartCoroutine(waitForDisable(0.6f,index,false));
		


		

	}

	IEnumerator waitForDisable(float time, int index,bool last)
	{
		yield return new WaitForSeconds(time);

		if(guide[index].clear)
		{
			guide[index].clear = false;
			
			guide[index].item.SetActive(false);
			if(!last){
				if(index+1 < guide.Length)
				{
					guide[index+1].item.SetActive(true);
					guide[index+1].UI_Element.SetActive(true);
					txtTip.text = guide[index+1].tutorialTip;

				}

				else
				{
					StartCoroutine(GamePlay.instance.StartLevel(1f));
				}
			}
		}

	}

	public void Last(int index)
	{
		// With last set to true, waitForDisable only hides the item, so the level start below runs
		// at once rather than after the one-second wait.
		StartCoroutine(waitForDisable(1.0f,index,true));
		


		
		StartCoroutine(GamePlay.instance.StartLevel(1f));
			
	}
}
