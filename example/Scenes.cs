// The host's part of loading a scene: Unity would load the .unity file and fill each script's
// inspector fields; here each scene's objects are made in code, named after the fields that hold
// them, with placeholder sprites and clips (no art).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Invector;
using Invector.CharacterController;
using Invector.CharacterController.Action;
using PigeonCoopToolkit.Effects.Trails;
using UnityStandardAssets.CrossPlatformInput;
using Object = UnityEngine.Object;

public static class Scenes
{
	/// <summary>
	/// These are the scene names Host.Main accepts. All but level are sprite scenes with their own
	/// builder in the switch below, while level is made by Level.
	/// </summary>
	public static readonly string[] Names = { "menu", "home", "clinic", "baby", "level" };
	/// <summary>
	/// Each name becomes an object tagged Action under Actions, whose vTriggerGenericAction plays
	/// the animation of that name.
	/// </summary>
	public static readonly string[] Actions = { "DoorOpen", "DoorOpenOut", "Pick", "Put", "Serve", "Cook", "Clean", "Fire", "Watering", "OpenFridge", "Take" };
	/// <summary>
	/// True in every scene but level: new objects then get a SpriteRenderer, and Tagged gives a
	/// BoxCollider2D instead of a 3D Collider.
	/// </summary>
	static bool sprites;
	/// <summary>
	/// Sprites and clips made by Fill are keyed by field name, so two scripts with fields of the
	/// same name share one asset.
	/// </summary>
	static Dictionary<string, Object> assets = new Dictionary<string, Object>();

	/// <summary>Makes a fresh scene as Unity would load it, then runs no frame.</summary>
	public static void Build(string scene, int level)
	{
		Engine.Reset();
		// The cache is cleared with each build, so no asset of an earlier scene is reused.
		assets.Clear();
		// This is set before Level runs, because Level reads it to decide whether to make the
		// tutorial.
		GamePlay.levelNo = level;
		sprites = scene != "level";
		var trace = Engine.trace;
		// Engine.trace is muted while the scene is made, so setup output such as the background
		// music starting is not traced; it is restored at the end.
		Engine.trace = System.IO.TextWriter.Null;
		// The camera comes first and is tagged MainCamera so Camera.main finds it; later lookups
		// of mainCam by name return this same object.
		GameObject cam = Obj("mainCam");
		cam.tag = "MainCamera";
		Get<Camera>(cam);
		cam.transform.position = new Vector3(0, 0, -10);
		SoundManager sound = Get<SoundManager>(Obj("SoundManager"));
		Fill(sound);
		sound.BackGroundMusic.Play();
		GamePlay play = Get<GamePlay>(Obj("GamePlay"));
		// Level runs before Fill(play), so the fields that Fill fills by name (_stunts, lerpCam)
		// get the objects Level already made, and mainCam and levels are already set.
		if (scene == "level") Level(play);
		Fill(play);
		// The result panels, the bike controls and the black screen start hidden.
		Off(play.pnlLevelComplete, play.pnlLevelFailed, play.pnlBikeControls, play.blackScreen);
		// Only level 1 starts with the main panel hidden.
		if (level == 1) play.pnlMain.SetActive(false);
		// _stunts is switched off only after Level has tagged its four stunt children under it.
		if (scene == "level") play._stunts.SetActive(false);
		// level has no case here because Level has already built it above.
		switch (scene)
		{
			case "menu": Menu(); break;
			case "home": Home(); break;
			case "clinic": Clinic(); break;
			case "baby": Baby(); break;
		}
		Engine.trace = trace;
	}

	static void Menu()
	{
		GUIManager gui = Get<GUIManager>(Obj("GUIManager"));
		Fill(gui);
		// Each button's ToolButton sends the button's name plus the event to gui, e.g.
		// PlayButtonMouseDown.
		foreach (string b in new[] { "PlayButton", "FBLikeButton", "RestartButton", "ShareButton" }) Tool(Obj(b), gui, b);
		gui.RatePanel.SetActive(false);
	}

	static void Home()
	{
		HomeScreenManager home = Get<HomeScreenManager>(Obj("HomeScreenManager"));
		InteractiveManager lights = Get<InteractiveManager>(Obj("InteractiveManager"));
		// This is set before Fill, so Fill leaves the field alone and makes no object named
		// MedicinePill.
		home.MedicinePill = Obj("MedicinePillToEat");
		// Five bars are set ahead of Fill, which fills only empty arrays and would otherwise make
		// three.
		home.VolumeBar = Enumerable.Range(0, 5).Select(i => Obj("VolumeBar" + i)).ToArray();
		home.HandIconOnBasketPos = new Vector3(-3, -1, 0);
		home.HandIconOnMixtureMachinePos = new Vector3(2, 0, 0);
		// The Animators are added first, because Fill gives the fields of these names these same
		// objects.
		foreach (string n in new[] { "FadeInOut", "MixtureMachineParent", "GlassParent", "iPodSystemPanel", "Lips" }) Get<Animator>(Obj(n));
		Fill(home);
		// lights gets home's objects before Fill(lights), so both scripts share them instead of
		// Fill making new ones.
		lights.FaceExpression = home.FaceExpressionObj;
		lights.NormalFaceExpression = home.NormalFace;
		Fill(lights);
		// Fill leaves sprite renderers empty, so the starting face and lips are set here.
		home.FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = home.NormalFace;
		home.LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = home.NormalLips;
		// The juice starts fully transparent.
		home.JuiceInGlass.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		Tool(home.HeadPhoneOnTable, home, "HeadPhone", true);
		Tool(home.CakePastryOnTable, home, "CakePastry", true);
		Tool(home.MedicinePill, home, "MedicinePill", true);
		foreach (string b in new[] { "iPodNext", "iPodPrevious", "iPodVolumeUp", "iPodVolumeDown", "iPodStop" }) Tool(Obj(b, home.iPodSystemPanel), home, b);
		foreach (GameObject fruit in home.Fruits) Tool(fruit, home, "Fruit", true);
		// The machine's collider starts disabled, so down, drag and touch on it do nothing until a
		// script enables it.
		Tool(home.MixtureMachineParent, home, "MixtureMachine").enabled = false;
		// A separate collider object tagged MixtureMachine is put under the machine.
		Tagged("MixtureMachineCollider", "MixtureMachine").transform.parent = home.MixtureMachineParent.transform;
		Tool(home.FruitBasketCollider.gameObject, home, "FruitBasket");
		Tool(home.GlassParent, home, "JuiceGlass", true).enabled = false;
		Tool(home.AppleInHand, home, "AppleInHand");
		Tool(Tagged("BellyColliderForFaceExpression", "BellyCollider"), home, "BellyColliderForFaceExpression");
		Tool(Obj("BackButton"), home, "BackButton");
		Tool(Obj("PlayButton"), home, "PlayButton");
		Tool(Obj("Lights"), lights, "Lights");
		// The lights stay touchable even though their sprite is not drawn.
		Obj("Lights").GetComponent<SpriteRenderer>().enabled = false;
		Tagged("FaceCollider", "FaceCollider");
		Off(home.HeadPhoneOnBelly, home.iPodSystemPanel, home.iPodNextPressed, home.iPodBackPressed, home.iPodVolumeUpPressed,
			home.iPodVolumeDownPressed, home.JuiceLid, home.GlassParent, home.GlassDrink, home.HandIconJuiceGlass, home.TutorialGlowInBelly,
			home.TutorialGlowInMouth, home.TutorialGlowInJuiceMachine, home.HandIcon, home.NeedCheckUpPanel, home.ClosedEye, home.FadeInOut);
		// SlicedFruits is an array, so it is passed as the params array itself.
		Off(home.SlicedFruits);
	}

	static void Clinic()
	{
		ClinicSceneManager clinic = Get<ClinicSceneManager>(Obj("ClinicSceneManager"));
		MoveClinicItems tray = Get<MoveClinicItems>(Obj("MoveClinicItems"));
		clinic.MedicinePill = Obj("MedicinePillToEat");
		foreach (string n in new[] { "Chair", "BPCheckSystem" }) Get<Animator>(Obj(n));
		Fill(clinic);
		clinic.Chair.GetComponent<Animator>().enabled = false;
		clinic.GelInsideTube.transform.localScale = new Vector3(1, 1, 1);
		clinic.FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = clinic.NormalFace;
		clinic.LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = clinic.NormalLips;
		Obj("UltraSonoSet");
		// The small wire goes under UltraSonoSet; for slot 5 the loop below moves that whole set,
		// wire included, into the slot.
		clinic.UltraSonoSmallWire.transform.parent = Obj("UltraSonoSet").transform;
		GameObject[] tools = { clinic.OxygenMaskInCylinder, clinic.BPCheckerInTable, clinic.MedicinePill, clinic.StethoInTable, clinic.TubeGel, clinic.UltraSonoSmallWire };
		string[] names = { "OxygenMask", "BPCheck", "MedicinePill", "StethoScope", "TubeGel", "UltraSono" };
		tray.ClinicItems = new GameObject[6];
		tray.XPos = new float[6];
		tray.ClinicUsableItems = new BoxCollider2D[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject slot = tray.ClinicItems[i] = Obj("ClinicItems" + i);
			// Slots are 1.5 apart at y = -3: slot 0 sits at x = -3 and slot 5 at x = 4.5.
			slot.transform.localPosition = new Vector3(1.5f * i - 3, -3, 0);
			Transform held = i == 5 ? tools[i].transform.parent : tools[i].transform;
			held.parent = slot.transform;
			held.localPosition = Vector3.zero;
			// Every tool but the first starts half transparent.
			if (i > 0) held.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			tray.ClinicUsableItems[i] = Tool(tools[i], clinic, names[i], true);
			// All six tools start with their colliders disabled, so none of them answers a touch
			// until a script enables it.
			tray.ClinicUsableItems[i].enabled = false;
		}
		Tool(clinic.Chair, clinic, "Chair");
		Tool(Tagged("BellyColliderForFaceExpression", "BellyCollider"), clinic, "BellyColliderForFaceExpression");
		Tool(Obj("BackButton"), clinic, "BackButton");
		Tagged("FaceCollider", "FaceCollider");
		Tagged("HandCollider", "HandCollider");
		Off(clinic.OxygenMaskInMouth, clinic.BPCheckSystem, clinic.StethoCheckUpSystem, clinic.GelInsideTube, clinic.UltraSonoLongWire,
			clinic.UltraSonoSystem, clinic.UltraSonoIndicator, clinic.CongratsBabyPanel, clinic.TutorialGlowInMouth, clinic.TutorialGlowInBelly,
			clinic.TutorialGlowInHand, clinic.HandIconGelRub);
	}

	static void Baby()
	{
		BabyManager baby = Get<BabyManager>(Obj("BabyManager"));
		Fill(baby);
		// Both eye-water objects under the crying face report to the manager as EyeWater.
		foreach (string side in new[] { "EyeWaterLeft", "EyeWaterRight" }) Tool(Obj(side, baby.CryingFace), baby, "EyeWater");
		Tool(Tagged("Tissue", "TissueSingle"), baby, "Tissue", true);
		Tool(baby.NormalNappyIcon, baby, "Diaper", true);
		Tool(baby.MouthPieceIcon, baby, "MouthPiece", true);
		Obj("MouthPieceIconChild", baby.MouthPieceIcon);
		Tool(baby.MilkBottleIcon, baby, "Milk", true);
		Tool(baby.Toy, baby, "Toy");
		Tool(baby.PowderIcon, baby, "Powder");
		Tool(baby.BackButton, baby, "BackButton");
		Tagged("FaceCollider", "FaceCollider");
		Tagged("NappyCollider", "NappyCollider");
		Off(baby.CryingFace, baby.WetNappy, baby.BabyCryOnly, baby.ClosedEye, baby.OddFaceEXpression, baby.DrinkMilkExpression, baby.EffectOnNappy,
			baby.HappyEffect, baby.PowderEffect, baby.GlowOnNappy, baby.GlowInMouth, baby.MouthPieceOnMouth, baby.MilkBottleOnMouth, baby.GameCompletePanel);
	}

	static void Level(GamePlay play)
	{
		GameObject player = Obj("Player");
		// Add calls Get through reflection, so each of these types is added to the player at most
		// once.
		foreach (Type t in new[] { typeof(_Player), typeof(Animator), typeof(vThirdPersonController), typeof(vMeleeManager), typeof(LeftRightAnimation), typeof(Collider) }) Add(player, t);
		player.GetComponent<vThirdPersonController>().freeSpeed.walkByDefault = true;
		Get<SkinnedMeshRenderer>(Obj("PlayerMesh", player));
		GameObject prefabs = Obj("Prefabs");
		// Prefabs is inactive, so every object put under it (the water ball, the thrown objects,
		// level 1's put-down prefab) is inactive in the hierarchy.
		prefabs.SetActive(false);
		Get<Rigidbody>(Obj("waterBallPrefab", prefabs));
		Obj("waterBallPos", player).transform.localPosition = new Vector3(0, 1, 1);
		Get<Animation>(Obj("Level4Cat"));
		Get<Animator>(Obj("Level13Door"));
		// Each swing or see-saw gets an Animator and a LeftRightAnimation, with its girl as an
		// inactive child.
		foreach (var (girl, parent) in new[] { ("Level28Girl", "Level28Swing"), ("Level29Girl", "Level29SeeSaw") })
		{
			Get<Animator>(Obj(parent));
			Get<LeftRightAnimation>(Obj(parent));
			Obj(girl, Obj(parent)).SetActive(false);
		}
		_Player p = player.GetComponent<_Player>();
		p.footballSpeed = 500;
		p.approchTime = 1;
		Fill(p);
		// The shown goal count starts at 0; FootBallScript rewrites it from
		// _Player.instance.Goals.
		p.txtGoal.text = "0";
		// The left and right objects are turned 20 degrees of yaw, one each way.
		p.left.transform.eulerAngles = new Vector3(0, -20, 0);
		p.right.transform.eulerAngles = new Vector3(0, 20, 0);
		Off(p.btnAction, p.btnAttack, p.btnLockOnTarget, p.fakeWeapon, p.btnSit, p.Level9Bag, p.LevelExtraPanel, p.Level13TakingTea, p.footballUI);

		GameObject bike = Obj("Bike");
		_Bike b = Get<_Bike>(bike);
		Get<Collider>(bike);
		Get<Animator>(bike).enabled = false;
		Fill(b);
		CombineScript combine = Get<CombineScript>(bike);
		combine.rb = Get<Rigidbody>(bike);
		// The bike body starts kinematic, so AddForce leaves it still.
		combine.rb.isKinematic = true;
		// The only driving behaviour listed is the bike's Animator, which was disabled above.
		combine.components = new Behaviour[] { bike.GetComponent<Animator>() };
		combine.players = new[] { Obj("Rider0", bike), Obj("Rider1", bike) };
		Off(combine.players);
		Get<controlHub>(Obj("gameScenario"));

		GameObject[] cams = { Obj("levelUpCamLerp0"), Obj("levelUpCamLerp1") };
		cams[1].transform.position = new Vector3(10, 5, 0);
		GameObject[] arrows = Enumerable.Range(0, 3).Select(i => Obj("arrowPointObjects" + i)).ToArray();
		for (int i = 0; i < 3; i++) arrows[i].transform.position = new Vector3(10 * i, 0, 10);
		Off(arrows[1], arrows[2]);
		// This makes twenty-nine levels, with level n at index n - 1. Levels 3 and 12 start with
		// an item equipped, and all levels share the same two camera points and three arrows.
		play.levels = Enumerable.Range(1, 29).Select(n => new GamePlay.Level { levelData = new GamePlay.LevelData {
			itemEquipped = n == 3 || n == 12, levelUpCamLerp = cams, arrowPointObjects = arrows, coin = 3 } }).ToArray();
		// Index 12 is level 13; its put-down prefab is set before Fill, so it keeps ServedItem.
		play.levels[12].levelData.putDownPrefab = Obj("ServedItem");
		// Fill names objects after fields, so every level's pickUpItems and item are the same two
		// objects, and so is every putDownPrefab except level 13's.
		foreach (GamePlay.Level level in play.levels) Fill(level.levelData);
		// Because those objects are shared, hiding them here hides them for every level.
		Off(play.levels[0].levelData.pickUpItems, play.levels[0].levelData.item, play.levels[12].levelData.putDownPrefab);
		// The shared putDownPrefab object is moved under the inactive Prefabs.
		play.levels[0].levelData.putDownPrefab.transform.parent = prefabs.transform;

		keeper keeper = Get<keeper>(Obj("keeper"));
		Get<Animator>(keeper.gameObject);
		keeper.leftSteps = keeper.rightSteps = 100;
		Fill(keeper);
		GameObject ball = Tagged("football", "football");
		Get<FootBallScript>(ball);
		Get<Rigidbody>(ball);
		Tagged("footballpos", "footballpos");
		Tagged("goal", "goal").transform.position = new Vector3(0, 0, 20);
		GameObject civ = Tagged("civ", "civ");
		Get<Animator>(civ);
		Get<CivilianRoadCross>(civ);
		Get<Racer>(Obj("Racer"));
		// Obj finds the camera made in Build, so that camera is the one that follows the player.
		Get<SmoothFollow>(play.mainCam = Obj("mainCam")).target = player.transform;
		Get<CamLerp>(Obj("lerpCam"));
		// This is a second MainCamera, but it is inactive, so Camera.main skips it until it is
		// switched on.
		Get<Camera>(Obj("lerpCam")).tag = "MainCamera";
		Obj("lerpCam").SetActive(false);
		Get<Arrow>(Obj("Arrow")).lookAtObject = arrows[0];
		foreach (string t in new[] { "Bicycle", "park", "End", "swing" }) Tagged(t, t);
		// Four stunt objects tagged stunt are placed under _stunts, which Build hides.
		for (int i = 0; i < 4; i++) Tagged("stunt" + i, "stunt", Obj("_stunts"));
		GameObject actions = Obj("Actions");
		Get<Animator>(actions);
		foreach (string a in Actions) Get<vTriggerGenericAction>(Tagged(a, "Action", actions)).playAnimation = a;
		Get<vTriggerGenericAction>(Tagged("FadeAction", "Action", actions)).fadeInOut = true;
		vTriggerGenericAction complete = Get<vTriggerGenericAction>(Tagged("CompleteAction", "Action", actions));
		complete.levelComplete = true;
		complete.levelUpTime = 2;
		Obj("PickUpItem");

		// The tutorial and its fly buttons exist only at level 1.
		if (GamePlay.levelNo == 1)
		{
			Tutorial tutorial = Get<Tutorial>(Obj("Tutorial"));
			tutorial.guide = Enumerable.Range(0, 3).Select(i => new Tutorial.Tips { item = Obj("TipItem" + i), UI_Element = Obj("TipUI" + i), tutorialTip = "Tip " + (i + 1) }).ToArray();
			foreach (Tutorial.Tips tip in tutorial.guide) Off(tip.item, tip.UI_Element);
			Fill(tutorial);
			foreach (GameObject button in tutorial.FlyButtons) Get<ButtonHandler>(button);
		}

		Get<Trails>(Obj("Trails")).trail = Get<Trail>(Obj("Trails"));
		MultiTrails multi = Get<MultiTrails>(Obj("MultiTrails"));
		multi.trail = Get<Trail>(Obj("MultiTrails"));
		multi.smokeTrail = Get<SmokeTrail>(Obj("MultiTrails"));
		Fill(Get<RobotHitSounds>(Obj("RobotHitSounds")));
		Fill(Get<StarRotation>(Obj("StarRotation", Obj("StarParent"))));
		Throw thrower = Get<Throw>(Obj("Throw"));
		// Three thrown-object prefabs sit under the inactive Prefabs; a separate, active
		// ThrowObject is made at the end.
		thrower.attackPrefab = Enumerable.Range(0, 3).Select(i => Get<ThrowObject>(Obj("ThrowObject" + i, prefabs)).transform).ToArray();
		thrower.attackPoint = Obj("attackPoint", Obj("Throw"));
		thrower.throwAngles = new float[] { -30, 0, 30 };
		Fill(thrower);
		Get<ThrowObject>(Obj("ThrowObject"));
	}

	// ---- helpers ----

	/// <summary>The object of that name, made (with a SpriteRenderer in the 2D scenes) when missing.</summary>
	public static GameObject Obj(string name, GameObject parent = null)
	{
		// Names act as identities: the first object of that name is returned, so every call with
		// one name shares one object.
		GameObject g = Engine.Objects.FirstOrDefault(o => o.name == name);
		if (g == null)
		{
			g = new GameObject(name);
			if (sprites) g.AddComponent<SpriteRenderer>();
		}
		// A given parent re-parents the object even when it already existed.
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	static GameObject Tagged(string name, string tag, GameObject parent = null)
	{
		GameObject g = Obj(name, parent);
		g.tag = tag;
		// The collider kind follows the scene: 2D in the sprite scenes and 3D in level.
		if (sprites) Get<BoxCollider2D>(g); else Get<Collider>(g);
		return g;
	}

	/// <summary>
	/// This returns the existing component of that type or adds one, so repeated calls never add a
	/// second.
	/// </summary>
	static T Get<T>(GameObject g) where T : Component, new() { return g.GetComponent<T>() ?? g.AddComponent<T>(); }

	static Component Add(GameObject g, Type t)
	{
		// This lets Level and Make call Get with a type that is known only at run time.
		return (Component)typeof(Scenes).GetMethod("Get", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(t).Invoke(null, new object[] { g });
	}

	static BoxCollider2D Tool(GameObject g, Component manager, string tool, bool draggable = false)
	{
		ToolButton button = Get<ToolButton>(g);
		button.Manager = manager.gameObject;
		button.ToolName = tool;
		button.Draggable = draggable;
		// The collider is returned so callers can disable it.
		return Get<BoxCollider2D>(g);
	}

	static void Off(params GameObject[] objects)
	{
		foreach (GameObject g in objects) g.SetActive(false);
	}

	/// <summary>Fills each empty public field that Unity's inspector would hold: objects, components, sprites, clips and their arrays.</summary>
	static void Fill(object target)
	{
		foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object value = f.GetValue(target);
			// Fields marked HideInInspector are skipped.
			if (f.IsDefined(typeof(HideInInspector))) continue;
			// A null or empty array of floats or of Unity objects gets three elements. Arrays of
			// other element types, and arrays already filled such as VolumeBar, are left alone.
			if (f.FieldType.IsArray && (value == null || ((Array)value).Length == 0))
			{
				Type e = f.FieldType.GetElementType();
				if (e != typeof(float) && !typeof(Object).IsAssignableFrom(e)) continue;
				Array array = Array.CreateInstance(e, 3);
				// Object elements are named after the field plus an index, so Rhymes gives the
				// clips Rhymes0 to Rhymes2; float arrays stay as three zeros.
				for (int i = 0; i < 3 && e != typeof(float); i++) array.SetValue(Make(e, f.Name + i), i);
				f.SetValue(target, array);
			}
			else if (value == null && Make(f.FieldType, f.Name) is object made) f.SetValue(target, made);
		}
	}

	static object Make(Type t, string name)
	{
		if (t == typeof(GameObject)) return Obj(name);
		// A component field gets that component on an object named after the field, and the object
		// is made if it is missing.
		if (typeof(Component).IsAssignableFrom(t)) return Add(Obj(name), t);
		if (t == typeof(Sprite) || t == typeof(AudioClip))
		{
			if (!assets.TryGetValue(name, out Object asset))
				assets[name] = asset = t == typeof(Sprite) ? new Sprite(name) : new AudioClip(name);
			return asset;
		}
		// Any other type gives null, which Fill skips.
		return null;
	}
}
