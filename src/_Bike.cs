/*
 * Tracks the bike during a level: a hit counter shown in a Text, coins collected from "stunt"
 * triggers, and the level end. Reaching an "End" trigger shows a lerp camera for five seconds,
 * starts the level-up and later makes the Rigidbody kinematic. Collecting the level's coin count
 * also starts a level-up. The static instance is set in Awake, before any Start runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class _Bike : MonoBehaviour {

	public static _Bike instance;
	_Player _player;
	CombineScript combine;
	GamePlay gamePlay;
	public Text health;
	[HideInInspector]
	public int hits;

	public GameObject particles;

	public GameObject Level9Bag;

	public AudioClip soundCoin;
	[HideInInspector]
	public bool isCivStop;
	[HideInInspector]
	public bool isParking;
	[HideInInspector]
	public GameObject civilianPos;
	[HideInInspector]
	public GameObject civilian;
	/// <summary>
	/// Index into the current level's levelUpCamLerp array, picking the lerp camera's destination.
	/// </summary>
	[HideInInspector]
	public int nextCamPos;

	GameObject  ctrlHub;
	controlHub outsideControls;

	Rigidbody rb;
	int coin;

	// Use this for initialization
	void Awake () {

		instance = this;	

	}

	void Start () {

		hits = 10;
		health.text = hits.ToString();
		_player = FindObjectOfType<_Player>();
		gamePlay = FindObjectOfType<GamePlay>();		
		combine = FindObjectOfType<CombineScript>();
		ctrlHub = GameObject.Find("gameScenario");
		 // Needs a GameObject named gameScenario with a controlHub; if none exists, Find returns
		 // null and this line throws.
		 outsideControls = ctrlHub.GetComponent<controlHub>();

		rb = GetComponent<Rigidbody>();
		if(GamePlay.levelNo == 9)
		{
			Level9Bag.SetActive(true);
		}


	}
	
	void Update () {
	   


	}

	/// <summary>
	/// With isActive true, hides the main camera and shows lerpCam, starting it at the main
	/// camera's pose and aiming it at levelUpCamLerp[nextCamPos]. After five seconds the two swap
	/// back. levelNo is 1-based, hence levelNo-1.
	/// </summary>
	public IEnumerator IWaitForCam(bool isActive)
	{
		
		GamePlay.instance.mainCam.SetActive(!isActive);
		gamePlay.lerpCam.SetActive(isActive);
		gamePlay.lerpCam.GetComponent<CamLerp>().transform.position = GamePlay.instance.mainCam.transform.position;
		gamePlay.lerpCam.GetComponent<CamLerp>().transform.rotation = GamePlay.instance.mainCam.transform.rotation;
		gamePlay.lerpCam.GetComponent<CamLerp>().to =  GamePlay.instance.levels[GamePlay.levelNo-1].levelData.levelUpCamLerp[nextCamPos].transform;
		yield return new WaitForSeconds(5.0f);
		gamePlay.lerpCam.SetActive(!isActive);
		GamePlay.instance.mainCam.SetActive(isActive);
		
	}

	/// <summary>
	/// Disables every component and deactivates every player object listed in CombineScript.
	/// </summary>
	public void LeaveBike()
	{
		for(int i=0; i< combine.components.Length; i++)
		{
			combine.components[i].enabled = false;
		}
		
		for(int i=0; i< combine.players.Length; i++)
		{
			combine.players[i].SetActive(false);
		}

		
	}
	void OnTriggerEnter(Collider col)
	{

		if (col.gameObject.tag == "End") {

			Destroy (col.gameObject);
			StartCoroutine(IWaitForCam(true));
			StartCoroutine(GamePlay.instance.ILevelUp(1f));
			// Half a second later the Rigidbody becomes kinematic, so physics no longer moves the
			// bike.
			StartCoroutine(iWaitForRigidBody());

		}

		if( col.gameObject.tag == "stunt")
		{
			Destroy (col.gameObject);
			AudioSource.PlayClipAtPoint(soundCoin,Camera.main.transform.position);
			coin += 1;
			// An equality test fires only once. With a target of 5, the fifth coin starts the
			// level-up and later coins go past 5.
			if(coin == gamePlay.levels[GamePlay.levelNo-1].levelData.coin)
			{
				StartCoroutine(gamePlay.ILevelUp(0.5f));
			}
				
		}
			
	}

	public IEnumerator iWaitForRigidBody()
	{
		
		yield return new WaitForSeconds(0.5f);
		rb.isKinematic = true;

	}

}
