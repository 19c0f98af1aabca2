/*
 * Drives level scenes by building a level by number and then sending text commands to the player
 * and other objects. It checks which objects are active, the state of components, and what the
 * trace log records. Each test calls Scene first, then Do for each batch of commands, then
 * asserts. Several tests rebuild another level partway through to check a second case. Waits are
 * given in seconds and move the simulation forward, so timed effects can be checked just before
 * and just after their delay.
 */
using Invector;
using Invector.CharacterController;
using Invector.CharacterController.Action;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// Finds the _Player component again on every read, so it still works after a test rebuilds the
	/// scene.
	/// </summary>
	static _Player Player { get { return C<_Player>("Player"); } }
	/// <summary>
	/// Tests hide this panel by hand and then check that it does not come back, which shows a
	/// failure is raised only once.
	/// </summary>
	bool Failed { get { return On("pnlLevelFailed"); } }

	[Fact]
	public void Level_start_sets_each_level_up()
	{
		// Each Scene call switches to another level, and the asserts after it check only that
		// level's start state.
		Scene("level", 3);
		Assert.True(On("fakeWeapon") && On("pickUpItems") && C<LeftRightAnimation>("Player").enabled);
		Assert.Same(G("fakeWeapon"), C<vMeleeManager>("Player").rightWeapon);
		Scene("level", 9);
		Assert.True(On("Level9Bag") && !On("fakeWeapon"));
		Scene("level", 10);
		Assert.Equal("IdleReadyCrouch", C<Animator>("Player").state);
		Assert.True(!On("pnlMain") && !On("WinControls") && On("LevelExtraPanel") && !C<vThirdPersonController>("Player").freeSpeed.walkByDefault);
		Scene("level", 22);
		Assert.True(On("btnAttack") && On("btnLockOnTarget"));
		Scene("level", 13);
		Assert.Equal("DoorOpenOut", C<Animator>("Level13Door").state);
		Scene("level", 23);
		Assert.True(On("footballUI"));
		Scene("level", 24);
		Assert.True(On("_stunts"));
		Scene("level", 29);
		Assert.False(C<Animator>("Level29SeeSaw").enabled);
	}

	/// <summary>
	/// Kicks alternate feet: an even i kicks left and an odd i kicks right. The first goals kicks
	/// touch the goal and the rest only wait, and every kick then waits 2.4 s for the ball to
	/// return. For example, Kicks(4, 2) gives left-goal, right-goal, left-miss, right-miss.
	/// </summary>
	void Kicks(int kicks, int goals)
	{
		for (int i = 0; i < kicks; i++) Do("call Player " + (i % 2 == 0 ? "KickLeft" : "KickRight"), (i < goals ? "touch football goal" : "wait 0.02"), "wait 2.4");
	}

	[Fact]
	public void Football_kick_hides_the_controls_until_the_ball_is_back_and_a_goal_counts()
	{
		Scene("level", 6);
		// A kick hides the football controls and pushes the ball along +z.
		Do("call Player KickLeft");
		Assert.Equal("SoccerStandKick", C<Animator>("Player").state);
		Assert.False(On("WinFootballControls"));
		Assert.True(C<Rigidbody>("football").velocity.z > 0);
		Do("touch football goal");
		Assert.Equal("1", Player.txtGoal.text);
		// After 2.2 s the keeper has dived to one side and the ball is back at footballpos with no
		// velocity. The controls return only after another 0.1 s.
		Do("wait 2.2");
		Assert.Contains(C<Animator>("keeper").state, new[] { "left", "right" });
		Assert.Equal(G("footballpos").transform.position, G("football").transform.position);
		Assert.Equal(Vector3.zero, C<Rigidbody>("football").velocity);
		Do("wait 0.1");
		Assert.True(On("WinFootballControls"));
		// The first kick already scored, so four more kicks with two goals make three goals in
		// five kicks, which is enough to level up.
		Kicks(4, 2);
		Assert.True(LevelUp);
	}

	[Fact]
	public void Football_ends_once_failed_with_two_goals_and_kicks_stop_at_five()
	{
		Scene("level", 6);
		Kicks(5, 2);
		// A sixth kick is ignored, so the count stays at 5. Two goals in five kicks fails the
		// level.
		Do("call Player KickLeft", "wait 2");
		Assert.Equal(5, Player.count);
		Assert.True(Failed && !LevelUp);
		G("pnlLevelFailed").SetActive(false);
		Do("wait 1.1");
		Assert.False(Failed);
		Scene("level", 6);
		// Three goals in five kicks passes the level without failing it.
		Kicks(5, 3);
		Assert.True(LevelUp && !Failed);
	}

	[Fact]
	public void Water_ball_leaves_the_hand_and_is_gone_after_two_seconds()
	{
		Scene("level", 2);
		Do("call Player WaterAttack");
		// The water ball is spawned as a clone moving at 10 along z.
		Assert.Equal(new Vector3(0, 0, 10), C<Rigidbody>("waterBallPrefab(Clone)").velocity);
		Do("wait 2");
		Assert.True(Saw("destroy waterBallPrefab(Clone)"));
	}

	[Fact]
	public void Health_at_zero_fails_once()
	{
		Scene("level", 2);
		Do("set Player currentHealth 0", "wait 1.1");
		Assert.True(Failed);
		G("pnlLevelFailed").SetActive(false);
		// Health dropping further after the first failure does not open the failed panel again.
		Do("set Player currentHealth -5", "wait 1.1");
		Assert.False(Failed);
	}

	[Fact]
	public void Bike_sit_hands_controls_and_camera_to_the_bike_and_leave_stops_it()
	{
		Scene("level", 9);
		Assert.Equal("10", C<UnityEngine.UI.Text>("health").text);
		// Entering and leaving the Bicycle trigger shows and hides the sit button.
		Do("touch Player Bicycle");
		Assert.True(On("btnSit"));
		Do("leave Player Bicycle");
		Assert.False(On("btnSit"));
		// Sitting moves control to the bike: its body becomes non-kinematic, the rider shows, the
		// player and the walking controls hide, and the camera follows the bike.
		Do("call Player SitOnBike", "wait 0.02");
		Assert.True(GamePlay.instance.isSit && !C<Rigidbody>("Bike").isKinematic && C<Animator>("Bike").enabled && On("Rider0"));
		Assert.True(!On("WinControls") && On("pnlBikeControls") && !On("Player"));
		Assert.Same(G("Bike").transform, C<SmoothFollow>("mainCam").target);
		Do("call Bike LeaveBike");
		Assert.True(!C<Animator>("Bike").enabled && !On("Rider0"));
	}

	[Theory]
	[InlineData("DoorOpen", 2.1)]
	[InlineData("OpenFridge", 2.1)]
	[InlineData("Pick", 0.7)]
	[InlineData("Take", 0.7)]
	[InlineData("Put", 0.7)]
	[InlineData("Serve", 0.7)]
	[InlineData("Cook", 1.1)]
	[InlineData("Clean", 1.1)]
	[InlineData("Fire", 1.1)]
	[InlineData("Watering", 1.6)]
	public void Action_trigger_shows_the_button_and_its_action_does_its_part(string action, float seconds)
	{
		// Serve runs in level 13, and every other action runs in level 2.
		Scene("level", action == "Serve" ? 13 : 2);
		Do("touch Player " + action);
		Assert.True(On("btnAction"));
		// Put and Serve need an item in hand, so Pick runs first and the test waits 0.7 s for it
		// to finish.
		if (action == "Put" || action == "Serve") Do("call Player Action Pick", "wait 0.7");
		if (action == "Serve") Assert.False(G("ServedItem").activeInHierarchy);
		// seconds is the run time given in each data row. Waiting that long must hide the action
		// button again.
		Do("call Player Action " + action, "wait " + seconds);
		Assert.False(On("btnAction"));
		// Each action is checked by its own effect. Watering has no case of its own, so it falls
		// to the default, which expects a level up.
		bool done = action switch
		{
			"DoorOpen" or "OpenFridge" => C<Animator>("Actions").state == action,
			"Pick" or "Take" => On("fakeWeapon") && On("pickUpItems") && Saw("destroy PickUpItem"),
			"Put" => !On("fakeWeapon") && Engine.Objects[Engine.Objects.Count - 1].name == "putDownPrefab(Clone)",
			"Serve" => G("ServedItem").activeInHierarchy && On("item") && !On("pickUpItems"),
			"Cook" => On("item") && Player.GetComponent<LeftRightAnimation>().rightIK == G("IkPosRight").transform,
			"Clean" => Saw("destroy Clean"),
			"Fire" => Saw("destroy Fire") && On("item"),
			_ => LevelUp,
		};
		Assert.True(done);
		// Serve has a later step: after 2 more seconds the served item hides and Level13TakingTea
		// shows.
		if (action != "Serve") return;
		Do("wait 2");
		Assert.True(!On("ServedItem") && On("Level13TakingTea"));
	}

	[Fact]
	public void Action_fade_shows_the_black_screen_and_level_complete_moves_the_camera()
	{
		Scene("level", 2);
		// The fade shows the black screen and hides the controls for 4 s.
		Do("call Player Action FadeAction");
		Assert.True(On("blackScreen") && !On("WinControls"));
		Do("wait 4");
		Assert.True(!On("blackScreen") && On("WinControls"));
		Do("call Player Action CompleteAction");
		Assert.True(On("lerpCam") && !On("mainCam"));
		// Level complete must appear between 2.9 and 3.1 s after CompleteAction, and the camera
		// blends through lerpCam.
		Do("wait 2.9");
		Assert.False(LevelUp);
		Do("wait 0.2");
		Assert.True(LevelUp);
	}

	[Fact]
	public void Action_with_a_name_no_case_matches_only_hides_the_button()
	{
		Scene("level", 2);
		// The trigger is given an animation name that no action case handles. The button still
		// hides, but nothing is picked up, the level does not finish, and next stays 0.
		C<vTriggerGenericAction>("Pick").playAnimation = "Dance";
		Do("touch Player Pick", "call Player Action Pick", "wait 3");
		Assert.False(On("btnAction") || On("fakeWeapon") || LevelUp);
		Assert.Equal(0, Player.next);
	}

	[Fact]
	public void Park_starts_the_civilian_and_End_stops_it_with_a_camera_move_and_level_up()
	{
		Scene("level", 5);
		// Touching park removes the park trigger and starts the civilian walking forward along z.
		Do("touch Player park", "wait 1");
		Assert.True(Saw("destroy park") && C<Animator>("civ").GetBool("isWalk") && G("civ").transform.position.z > 0.9f);
		Assert.True(On("arrowPointObjects1"));
		// End stops the walk and blends the camera toward levelUpCamLerp0. The level is up after
		// 1.1 s, and the main camera is back after 4 more seconds.
		Do("touch Player End");
		Assert.True(!C<Animator>("civ").GetBool("isWalk") && On("lerpCam"));
		Assert.Same(G("levelUpCamLerp0").transform, C<CamLerp>("lerpCam").to);
		Do("wait 1.1");
		Assert.True(LevelUp);
		Do("wait 4");
		Assert.True(!On("lerpCam") && On("mainCam"));
	}

	[Fact]
	public void End_on_the_bike_levels_up_and_stops_the_body()
	{
		Scene("level", 5);
		// Reaching End on the bike also makes the bike's body kinematic, which stops it.
		Do("call Player SitOnBike", "touch Bike End", "wait 1.1");
		Assert.True(LevelUp && C<Rigidbody>("Bike").isKinematic && On("lerpCam"));
	}

	[Fact]
	public void Swing_shows_the_girl_behind_the_black_screen_and_levels_up()
	{
		Scene("level", 28);
		// The swing plays behind the black screen: the player mesh hides, and the player's
		// LeftRightAnimation is removed, so C returns null.
		Do("touch Player swing");
		Assert.True(On("blackScreen"));
		Do("wait 2.1");
		Assert.True(On("Level28Girl") && C<Animator>("Level28Swing").enabled && C<LeftRightAnimation>("Level28Swing").enabled && LevelUp);
		Assert.False(C<SkinnedMeshRenderer>("PlayerMesh").enabled);
		Assert.Null(C<LeftRightAnimation>("Player"));
		Do("wait 0.5");
		Assert.False(On("blackScreen"));
		// Level 29 uses a seesaw animator in place of the swing.
		Scene("level", 29);
		Do("touch Player swing", "wait 2.1");
		Assert.True(On("Level29Girl") && C<Animator>("Level29SeeSaw").enabled && LevelUp);
	}

	[Fact]
	public void Arrow_points_at_each_next_object()
	{
		Scene("level", 2);
		// The arrow starts at a yaw of 0. Touching Bicycle aims it at arrowPointObjects1, which
		// gives a yaw of 45 (precision 2 rounds to two decimals).
		Assert.Equal(0f, G("Arrow").transform.eulerAngles.y, 2);
		Do("touch Player Bicycle");
		Assert.Same(G("arrowPointObjects1"), Arrow.ins.lookAtObject);
		Assert.Equal(45f, G("Arrow").transform.eulerAngles.y, 2);
	}

	[Fact]
	public void Stunt_coins_level_up_only_at_the_exact_count()
	{
		Scene("level", 24);
		// Two stunts play two coin sounds but do not level up. The third levels up, and a fourth
		// after the panel is hidden does not, so only the exact count of three counts.
		Do("call Player SitOnBike", "touch Bike stunt0", "touch Bike stunt1", "wait 1");
		Assert.False(LevelUp);
		Assert.Equal(2, Count("sound soundCoin play"));
		Do("touch Bike stunt2", "wait 0.6");
		Assert.True(LevelUp);
		G("pnlLevelComplete").SetActive(false);
		Do("touch Bike stunt3", "wait 1");
		Assert.False(LevelUp);
	}

	[Fact]
	public void Tutorial_steps_through_the_tips_then_starts_the_level()
	{
		Scene("level", 1);
		Assert.True(On("TipItem0") && On("TipUI0"));
		Assert.Equal("Tip 1", C<UnityEngine.UI.Text>("txtTip").text);
		// Next 0 moves from the first tip to the second after 0.6 s.
		Do("call Tutorial Next 0", "wait 0.6");
		Assert.True(!On("TipItem0") && On("TipItem1"));
		Assert.Equal("Tip 2", C<UnityEngine.UI.Text>("txtTip").text);
		// These Next calls in mixed index order leave the text on Tip 3.
		Do("call Tutorial Next 0", "call Tutorial Next 1", "wait 0.6", "call Tutorial Next 0", "wait 0.6");
		Assert.Equal("Tip 3", C<UnityEngine.UI.Text>("txtTip").text);
		Do("call Tutorial Next 2", "wait 1.6");
		Assert.True(On("pnlMain"));
		Scene("level", 1);
		// Last jumps straight from the first tip to the main panel.
		Do("call Tutorial Last 0", "wait 1");
		Assert.True(On("pnlMain") && !On("TipItem1"));
	}

	[Fact]
	public void Trails_switch_emitting_on_and_off()
	{
		Scene("level", 2);
		Do("call Trails TrailEmit", "call MultiTrails TrailEmit");
		Assert.True(C<Trail>("Trails").Emit && C<Trail>("MultiTrails").Emit && C<SmokeTrail>("MultiTrails").Emit);
		Do("call Trails TrailStopEmit", "call MultiTrails TrailStopEmit");
		Assert.False(C<Trail>("Trails").Emit || C<Trail>("MultiTrails").Emit || C<SmokeTrail>("MultiTrails").Emit);
	}

	[Fact]
	public void Robot_hits_play_their_clips()
	{
		Scene("level", 2);
		Do("call RobotHitSounds RightPunch", "call RobotHitSounds LeftPunch", "call RobotHitSounds Kick");
		Assert.True(Saw("sound rightPunch play") && Saw("sound leftPunch play") && Saw("sound kick play"));
	}

	[Fact]
	public void Star_spins_and_a_hit_removes_it_with_its_parent()
	{
		Scene("level", 2);
		// The star turns 150 degrees in 0.5 s, which is 300 degrees per second.
		float z = G("StarRotation").transform.localEulerAngles.z;
		Do("wait 0.5");
		Assert.Equal(z + 150, G("StarRotation").transform.localEulerAngles.z, 1);
		Do("hit StarRotation Player");
		Assert.True(Saw("destroy StarParent") && Saw("sound starHitSound play"));
	}

	[Fact]
	public void Throw_spawns_one_projectile_per_angle_then_the_attack_sound()
	{
		Scene("level", 2);
		// Nothing sounds at 0.6 s. By 0.7 s three projectiles have spawned and the attack sound
		// has played.
		Do("call Throw Shoot 0", "wait 0.6");
		Assert.False(Saw("sound attackSnd play"));
		Do("wait 0.1");
		Assert.Equal(3, System.Linq.Enumerable.Count(Engine.Objects, o => o.name == "ThrowObject0(Clone)"));
		Assert.True(Saw("sound attackSnd play"));
	}

	[Fact]
	public void Projectile_flies_forward_and_is_gone_after_its_duration()
	{
		Scene("level", 2);
		// The projectile moves 13 units along z in 1 s and is destroyed within 5 s.
		float z = G("ThrowObject").transform.position.z;
		Do("wait 1");
		Assert.Equal(z + 13, G("ThrowObject").transform.position.z, 1);
		Do("wait 4");
		Assert.True(Saw("destroy ThrowObject"));
	}

	[Fact]
	public void Camera_follows_behind_and_above_turning_with_the_target()
	{
		Scene("level", 2);
		// The player is placed at (4, 0, 2) turned to a yaw of 90, so it faces +x. The camera
		// settles 10 units behind it (4 − 10 = −6 on x), 5 units up, on the same z, and turns with
		// it to a yaw of 90.
		Do("move Player 4 0 2 90", "wait 5");
		Vector3 cam = G("mainCam").transform.position;
		Assert.Equal(-6f, cam.x, 1);
		Assert.Equal(5f, cam.y, 1);
		Assert.Equal(2f, cam.z, 1);
		Assert.Equal(90f, G("mainCam").transform.eulerAngles.y, 1);
	}
}
