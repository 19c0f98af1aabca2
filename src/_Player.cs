/*
 * Runs the player character's per-level behaviour. Start reads GamePlay.levelNo and the current
 * level's levelData to switch on the buttons, props and animators that level uses. Trigger
 * callbacks then move the arrow guide forward, offer the bike or end the level. Generic actions
 * arrive through Action, which picks a coroutine by the trigger's animation name and then runs
 * IAction for the shared fade and level-complete steps. The football levels count kicks in count,
 * and Update decides win or loss after the fifth. Level data is read as levels[GamePlay.levelNo -
 * 1] throughout, so levelNo is treated as 1-based.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Invector.CharacterController;
using Invector;
using Invector.CharacterController.Action;

public class _Player : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Set in both Awake and Start, so it points at the last _Player to run either one.
    /// </summary>
    public static _Player instance;

    [Separator("Button")]
    public GameObject btnAction;
    public GameObject JumpButton;
    public GameObject SprintButton;
    public GameObject btnAttack;
    public GameObject btnLockOnTarget;

    [Separator("PickUp & PutDown")]
    public GameObject fakeWeapon;
    public Transform putDownPos;
    GameObject pickItemDummy;
    GameObject putDownCol;
    /// <summary>
    /// The most recent "Action"-tagged trigger the player entered. OpenDoor, Clean, LightFire and
    /// OpenFridge act on it, so it is null until such a trigger has been entered.
    /// </summary>
    Collider itemCol;
    bool isPicked;

    [HideInInspector]
    public float currentHealth = 100;
    [HideInInspector]
    public float maxHealth = 100;

    [Separator("Water Attack Things")]
    public GameObject waterBallPrefab;
    public GameObject waterBallPos;
    public float WaterBallSpeed = 10f;
    /// <summary>
    /// Set by WaterAttack and cleared by the next Update, so calls made within one frame spawn only
    /// one water ball.
    /// </summary>
    bool isFire;
    GameObject waterBall;

    [Separator("Bicycle Buttons")]
    public GameObject btnSit;
    public GameObject petDog;
    public GameObject Level4Cat;
    public GameObject Level9Bag;
    public GameObject LevelExtraPanel;
    public GameObject Level13Door;
    public GameObject Level13IdleGuests;
    public GameObject Level13TakingTea;
    public GameObject Level28Girl;
    public GameObject Level28Swing;
    public GameObject Level29Girl;
    public GameObject Level29SeeSaw;
    Animator Level28Anim;
    Animator Level29Anim;

    bool isEquipped;

    /// <summary>
    /// Index into the current level's arrowPointObjects. NextFindObject increments it before using
    /// it, so its first call shows element 1, not element 0.
    /// </summary>
    [HideInInspector]
    public int next;

    /// <summary>
    /// Index into levelUpCamLerp, read by IWaitForCam and advanced by IAction after each
    /// level-complete action.
    /// </summary>
    [HideInInspector]
    public int nextCamPos;

    public GameObject civ;
    LeftRightAnimation leftright;
    CombineScript combine;
    GamePlay gamePlay;
    [HideInInspector]
    public Animator civAnimator;

    [HideInInspector]
    public Animator anim;

    CivilianRoadCross crc;
    Racer racer;
    [HideInInspector]
    public bool isEnem, isCivPark, isRun, isLevelUp;
    bool isPlayerDied;
    /// <summary>
    /// One-way latch that lets level failure and the football result start only once, since Update
    /// checks for them every frame.
    /// </summary>
    [HideInInspector]
    public bool isGameOver;

    //FOOTBALL
    GameObject football, footballPos;
    public GameObject WinFootballControls, footballUI;
    public Text txtGoal;
    public int Goals;
    public GameObject left, right;
    public float footballSpeed, approchTime;
    keeper keeper;
    [HideInInspector]
    public int count;

    static Dictionary<string, int> ms = new Dictionary<string, int>();

    #endregion

    void Awake()
    {
        instance = this;
    }

    #region Start
    void Start()
    {
        gamePlay = FindObjectOfType<GamePlay>();
        combine = FindObjectOfType<CombineScript>();
        crc = FindObjectOfType<CivilianRoadCross>();
        racer = FindObjectOfType<Racer>();
        leftright = GetComponent<LeftRightAnimation>();
        keeper = FindObjectOfType<keeper>();
        // leftright is this object's LeftRightAnimation, the carry pose that pickup and putdown switch.
        leftright.enabled = false;
        GetComponent<LeftRightAnimation>().enabled = false;
        instance = this;
        HideActionButton();

        // When the level begins with the item already equipped, the carry state that PickUpItem
        // would set is set here instead: fake weapon in the right hand, pickUpItems shown, carry
        // pose on.
        if (GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.itemEquipped)
        {
            fakeWeapon.SetActive(true);
            GetComponent<vMeleeManager>().SetRightWeapon(fakeWeapon);
           GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.pickUpItems.SetActive(true);

            leftright.enabled = true;
        }

        anim = GetComponent<Animator>();

        civ = GameObject.FindGameObjectWithTag("civ");
        if (civ != null)
        {
            civAnimator = civ.GetComponent<Animator>();
        }
        // Only one branch of this chain runs, chosen by level number, and the level-specific
        // fields used by later methods are filled only here.
        if (GamePlay.levelNo == 9)
        {
            Level9Bag.SetActive(true);
        }
        else if (GamePlay.levelNo == 10)
        {
            // Level 10 also hides the main panel and WinControls and shows LevelExtraPanel in
            // their place.
            GetComponent<vThirdPersonController>().freeSpeed.walkByDefault = false;
            anim.Play("IdleReadyCrouch");
            GamePlay.instance.pnlMain.SetActive(false);
            GamePlay.instance.WinControls.SetActive(false);
            LevelExtraPanel.SetActive(true);
        }
        else if (GamePlay.levelNo == 11 || GamePlay.levelNo == 22)
        {
           GetComponent<vThirdPersonController>().freeSpeed.walkByDefault = false;
            btnAttack.SetActive(true);
            btnLockOnTarget.SetActive(true);
        }
        else if (GamePlay.levelNo == 13)
        {
            Level13Door.GetComponent<Animator>().Play("DoorOpenOut");
        }
        //Footbal match
        else if (GamePlay.levelNo == 6 || GamePlay.levelNo == 23)
        {
           // football and footballPos are found only on levels 6 and 23, and the kick methods and
           // their reset coroutine depend on them.
           football = GameObject.FindGameObjectWithTag("football");
            footballPos = GameObject.FindGameObjectWithTag("footballpos");
            footballUI.SetActive(true);
        }
        else if (GamePlay.levelNo == 24)
        {
            GamePlay.instance._stunts.SetActive(true);
        }
        else if(GamePlay.levelNo == 28)
        {
          // The swing animator stays disabled until iwaitForLevel28 turns it on; level 29's
          // see-saw works the same way.
          Level28Anim= Level28Swing.GetComponent<Animator>();
            Level28Anim.enabled = false;
        }
        else if (GamePlay.levelNo == 29)
        {
            Level29Anim = Level29SeeSaw.GetComponent<Animator>();
            Level29Anim.enabled = false;
        }
    }

    #endregion
    void Update()
    {
        if (isFire)
        {
            isFire = false;
            waterBall = Instantiate(waterBallPrefab, waterBallPos.transform.position, waterBallPos.transform.rotation);
            // The ball moves along the spawn point's forward direction at WaterBallSpeed and is
            // destroyed 2 seconds later.
            waterBall.GetComponent<Rigidbody>().velocity = waterBall.transform.forward * WaterBallSpeed;
            Destroy(waterBall, 2);
        }
        // Both flags are checked so the failure coroutine starts once, even though health stays at
        // or below zero on later frames.
        if(currentHealth <= 0 && !isPlayerDied && !isGameOver)
        {
            isGameOver = true;
            isPlayerDied = true;
            StartCoroutine(GamePlay.instance.ILevelFailed());
        }
        // The && short-circuits, so txtGoal.text is parsed only when count is 5, and it must hold
        // an integer then. For example, a text of "3" completes the level after 0.5 s, while "2"
        // fails it.
        if (count == 5 && int.Parse(txtGoal.text) >= 3 && !isGameOver)
        {
            isGameOver = true;
            WinFootballControls.SetActive(false);
            StartCoroutine(GamePlay.instance.ILevelUp(0.5f));
        }
        else if (count == 5 && int.Parse(txtGoal.text) < 3 && !isGameOver)
        {
            isGameOver = true;
            WinFootballControls.SetActive(false);
            StartCoroutine(GamePlay.instance.ILevelFailed());
        }
    }

    #region Football Logic
    public void KickLeft()
    {
        if (count < 5)
        {
            anim.Play("SoccerStandKick");
            count++;
            // The force takes its horizontal direction from left's forward and adds a fixed 0.55
            // upward. For example, a forward of (0,0,1) with footballSpeed 500 gives a force of
            // (0,275,500).
            football.GetComponent<Rigidbody>().AddForce(new Vector3(left.transform.forward.x, 0.55f, left.transform.forward.z) * footballSpeed);
            StartCoroutine(iwaitforFootballPos());
        }
    }
   public void KickRight()
    {
        if (count < 5)
        {
            anim.Play("SoccerStandKick");
            football.GetComponent<Rigidbody>().AddForce(new Vector3(right.transform.forward.x, 0.55f, right.transform.forward.z) * footballSpeed);
            count++;
            StartCoroutine(iwaitforFootballPos());
        }
    }

    /// <summary>
    /// Hides the kick controls while the ball is in flight. After approchTime the keeper starts
    /// defending, and 1.2 s later the ball is put back at footballPos and held kinematic for 0.1 s.
    /// Only then does physics take it back and the controls return.
    /// </summary>
    IEnumerator iwaitforFootballPos()
    {
        gamePlay.WinFootballControls.SetActive(false);
        yield return new WaitForSeconds(approchTime);
        StartCoroutine(keeper.Defend());
        yield return new WaitForSeconds(1.2f);
        football.transform.position = footballPos.transform.position;
        football.GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForSeconds(0.1f);
        football.GetComponent<Rigidbody>().isKinematic = false;
        gamePlay.WinFootballControls.SetActive(true);
    }
    #endregion

    #region WaterAttack
    public void WaterAttack()
    {
        isFire = true;
    }
    #endregion

    #region Triggers

    /// <summary>
    /// The first chain handles the bike and the action triggers. The second chain is tested on its
    /// own, so a collider's tag is checked against both chains.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Bicycle")
        {
            NextFindObject();
            btnSit.SetActive(true);
        }
        else if(col.gameObject.tag == "Action")
        {
            itemCol = col;
            ShowActionButton();
        }

        if (col.gameObject.tag == "park")
        {
            // The park trigger is destroyed so it fires only once. If a civilian exists, it is
            // released to walk on and the arrow moves forward.
            Destroy(col.gameObject);
            if (civ != null)
            {
                isCivPark = true;
                crc.isStop = false;
                NextFindObject();
               civAnimator.SetBool("isWalk",true);
            }
        }

        else if (col.gameObject.tag == "End" && !isLevelUp)
        {
            Destroy(col.gameObject);
            isLevelUp = true;
            isRun = false;
            if (civ != null)
            {
                isCivPark = false;
                crc.isStop = true;
                civAnimator.SetBool("isWalk", false);
            }
           
            StartCoroutine(IWaitForCam(true));
            StartCoroutine(GamePlay.instance.ILevelUp(1f));
        }
        else if (col.gameObject.tag == "swing")
        {
            // The swing trigger plays the camera sweep on every level but runs a follow-up
            // coroutine only on levels 28 and 29.
            StartCoroutine(IWaitForCam(true));
            if (GamePlay.levelNo == 28)
            {
                StartCoroutine(iwaitForLevel28());
            }
            else if (GamePlay.levelNo == 29)
            {
                StartCoroutine(iwaitForLevel29());
            }
        }
    }
    /// <summary>
    /// Behind a black screen for 2 s, this shows the girl, starts the swing and completes the
    /// level. It then hides this player's mesh, removes its LeftRightAnimation and enables the one
    /// on the girl's parent. The screen clears after a further 0.5 s in total.
    /// </summary>
    IEnumerator iwaitForLevel28()
    {
        GamePlay.instance.blackScreen.SetActive(true);
        yield return new WaitForSeconds(2);
        Level28Girl.SetActive(true);
       
        Level28Anim.enabled = true;
        StartCoroutine(GamePlay.instance.ILevelUp(0));
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
        Destroy(GetComponent<LeftRightAnimation>());
        Level28Girl.GetComponentInParent<LeftRightAnimation>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.4f);
        GamePlay.instance.blackScreen.SetActive(false);
    }

    /// <summary>
    /// Follows the same steps as iwaitForLevel28 for the see-saw.
    /// </summary>
    IEnumerator iwaitForLevel29()
    {
        GamePlay.instance.blackScreen.SetActive(true);
        yield return new WaitForSeconds(2);
        Level29Girl.SetActive(true);

        Level29Anim.enabled = true;
        StartCoroutine(GamePlay.instance.ILevelUp(0));
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
        Destroy(GetComponent<LeftRightAnimation>());
        Level29Girl.GetComponentInParent<LeftRightAnimation>().enabled = true;
        yield return new WaitForSeconds(0.5f);
        GamePlay.instance.blackScreen.SetActive(false);
    }

    /// <summary>
    /// Leaving any trigger, whatever its tag, hides both the sit button and the action button.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        btnSit.SetActive(false);
        btnAction.SetActive(false);
    }

    /// <summary>
    /// Marks the player as seated. It turns on the bike's physics and components, activates the
    /// rider selected by combine.rider, and passes camera and control over through
    /// CameraAndControlHandle(false). This player object is deactivated after a 0.01 s wait.
    /// </summary>
    public void SitOnBike()
    {
        GamePlay.instance.isSit = true;
        combine.rb.isKinematic = false;
        for (int i = 0; i < combine.components.Length; i++)
        {
            combine.components[i].enabled = true;
        }
        combine.players[combine.rider].SetActive(true);
        gamePlay.CameraAndControlHandle(false);

        StartCoroutine(waitForPlayerDisable(0.01f));
    }
    IEnumerator waitForPlayerDisable(float s)
    {
        yield return new WaitForSeconds(s);
        gameObject.SetActive(false);
    }
    #endregion

    #region Camera LevelUp
    /// <summary>
    /// With isActive true, the lerp camera takes over from the main camera's pose and moves toward
    /// levelUpCamLerp[nextCamPos]. After 5 s the main camera returns. With isActive false the two
    /// swaps are reversed.
    /// </summary>
    public IEnumerator IWaitForCam(bool isActive)
    {
        GamePlay.instance.mainCam.SetActive(!isActive);
        gamePlay.lerpCam.SetActive(isActive);
        gamePlay.lerpCam.GetComponent<CamLerp>().transform.position = GamePlay.instance.mainCam.transform.position;
        gamePlay.lerpCam.GetComponent<CamLerp>().transform.rotation = GamePlay.instance.mainCam.transform.rotation;
        gamePlay.lerpCam.GetComponent<CamLerp>().to = GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.levelUpCamLerp[nextCamPos].transform;
        yield return new WaitForSeconds(5);
        gamePlay.lerpCam.SetActive(!isActive);
        GamePlay.instance.mainCam.SetActive(isActive);
    }
    #endregion

    #region Custom Actions
    /// <summary>
    /// Names not matched here fall through to default, but IAction still runs, so the fade and
    /// level completion apply to every trigger action.
    /// </summary>
    public void Action(vTriggerGenericAction triggerAction)
    {
        switch (triggerAction.playAnimation)
        {
            case "DoorOpen":
                StartCoroutine(OpenDoor("DoorOpen"));
                break;
            case "DoorOpenOut":
                StartCoroutine(OpenDoor("DoorOpenOut"));
                break;
            case "Pick":
                StartCoroutine(PickUpItem());
                break;
            case "Put":
                StartCoroutine(PutDownItem(true));
                break;
            case "Serve":
                StartCoroutine(PutDownItem(false));
                break;
            case "Cook":
                StartCoroutine(Cook());
                break;
            case "Clean":
                StartCoroutine(Clean());
                break;
            case "Fire":
                StartCoroutine(LightFire());
                break;
            case "Watering":
                StartCoroutine(Watering());
                break;
            case "OpenFridge":
                StartCoroutine(OpenFridge("OpenFridge"));
                break;
            case "Take":
                StartCoroutine(CarryRecieve());
                break;
            default:
                break;
        }
        StartCoroutine(IAction(triggerAction));
    }

    //Actions
    public IEnumerator IAction(vTriggerGenericAction action)
    {
        // When fadeInOut is set, the fade and the hiding of the action button wait fadeInTime
        // first.
        if (action.fadeInOut)
        {
            yield return new WaitForSeconds(action.fadeInTime);
            StartCoroutine(FadeInOut());
        }
        if (action.levelComplete)
        {
            // StartCoroutine runs IWaitForCam up to its first yield at once, so the camera target
            // is read before nextCamPos is incremented.
            StartCoroutine(IWaitForCam(true));
            nextCamPos++;
            StartCoroutine(LevelUp(action));
        }
        btnAction.SetActive(false);
        yield return new WaitForSeconds(.1f);
    }

    //FadeInOut for action
    public IEnumerator FadeInOut()
    {
        // Hides the win controls behind the black screen for 4 seconds.
        GamePlay.instance.WinControls.SetActive(false);
        GamePlay.instance.blackScreen.SetActive(true);
        yield return new WaitForSeconds(4);
        GamePlay.instance.blackScreen.SetActive(false);
        GamePlay.instance.WinControls.SetActive(true);
    }

    //LevelUp for action
    public IEnumerator LevelUp(vTriggerGenericAction action)
    {
        // Completion is delayed twice: first by levelUpTime here, then by the 1 passed to
        // ILevelUp.
        yield return new WaitForSeconds(action.levelUpTime);
        StartCoroutine(GamePlay.instance.ILevelUp(1));
    }

    public void ShowActionButton()
    {
        btnAction.SetActive(true);
    }

    public void HideActionButton()
    {
        btnAction.SetActive(false);
    }

    //Arrow find
    void NextFindObject()
    {
        next++;
        if (next < GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.arrowPointObjects.Length)
        {
            GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.arrowPointObjects[next].SetActive(true);
            Arrow.ins.lookAtObject = GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.arrowPointObjects[next];
        }
    }
    #endregion

    #region PickUp & PutDown

    //pickup
    public IEnumerator PickUpItem()
    {
        NextFindObject();
        yield return new WaitForSeconds(0.65f);
        GameObject g = GameObject.Find("PickUpItem");
        Destroy(g);
        fakeWeapon.SetActive(true);
        GetComponent<vMeleeManager>().SetRightWeapon(fakeWeapon);
        GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.pickUpItems.SetActive(true);
        GetComponent<LeftRightAnimation>().enabled = true;
    }

    //putdown
    public IEnumerator PutDownItem(bool isPrefab)
    {
        NextFindObject();
        yield return new WaitForSeconds(0.65f);
        fakeWeapon.SetActive(false);
        GetComponent<vMeleeManager>().rightWeapon = null;
        if (isPrefab)
        {
            Instantiate(GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.putDownPrefab, putDownPos.position, putDownPos.rotation);
        }
        else
        {
           GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.putDownPrefab.SetActive(true);
            GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.item.SetActive(true);
        }

       GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.pickUpItems.SetActive(false);
        leftright.enabled = false;
       

        if (GamePlay.levelNo == 4)
        {
            Level4Cat.GetComponent<Animation>().Play("idle_eat");
        }
        // On level 13 the guests switch to the tea-taking group after 2 more seconds, and the
        // served object is hidden again.
        if (GamePlay.levelNo == 13)
        {
            yield return new WaitForSeconds(2);
            Level13IdleGuests.SetActive(false);
            Level13TakingTea.SetActive(true);
            GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.putDownPrefab.SetActive(false);

        }
    }
    #endregion

    #region Levels On Target Actions

    public IEnumerator OpenDoor(string animName)
    {
        yield return new WaitForSeconds(2f);
        // itemCol is read after the 2 s wait, so entering another Action trigger in the meantime
        // plays the animation on that trigger's parent instead.
        itemCol.GetComponentInParent<Animator>().Play(animName);
    }

    /// <summary>
    /// Shows the level's item and switches the carry pose to the right-hand IK target only.
    /// </summary>
    public IEnumerator Cook()
    {
        NextFindObject();
        yield return new WaitForSeconds(1);
        GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.item.SetActive(true);
        leftright.enabled = true;
        leftright.rightIK = GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.IkPosRight;
        leftright.leftIk = null;
    }

    public IEnumerator Clean()
    {
        NextFindObject();
        // The trigger object is destroyed 0.1 s later, so it cannot be used for a second action.
        Destroy(itemCol.gameObject, 0.1f);
        yield return new WaitForSeconds(1);
    }

    public IEnumerator LightFire()
    {
        NextFindObject();
        Destroy(itemCol.gameObject, 0.1f);
        yield return new WaitForSeconds(1);
        // The fire item appears 1 s after its trigger is removed.
        GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.item.SetActive(true);
    }

    public IEnumerator Watering()
    {
        NextFindObject();
        yield return new WaitForSeconds(1);
        // Watering ends the level 1.5 s after the action in total: 1 s here plus the 0.5 s passed
        // to ILevelUp.
        StartCoroutine(GamePlay.instance.ILevelUp(0.5f));
    }

    public IEnumerator OpenFridge(string animName)
    {
        NextFindObject();
        yield return new WaitForSeconds(2);
        // Like OpenDoor, this also advances the arrow and reads itemCol after the wait.
        itemCol.GetComponentInParent<Animator>().Play(animName);
    }

    /// <summary>
    /// Same steps as PickUpItem, but it enables the carry pose through the cached leftright field.
    /// </summary>
    public IEnumerator CarryRecieve()
    {
        NextFindObject();
        yield return new WaitForSeconds(0.65f);
        GameObject g = GameObject.Find("PickUpItem");
        Destroy(g);
        fakeWeapon.SetActive(true);
        GetComponent<vMeleeManager>().SetRightWeapon(fakeWeapon);
        GamePlay.instance.levels[GamePlay.levelNo - 1].levelData.pickUpItems.SetActive(true);
        leftright.enabled = true;
    }
    #endregion
}
