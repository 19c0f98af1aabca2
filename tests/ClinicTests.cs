/*
 * xUnit facts for the clinic scene through the Play fixture. The scene is loaded in the
 * constructor, and xUnit builds a new instance for each fact, so every fact starts from a fresh
 * clinic. Tray tools are locked by disabled BoxCollider2D components, and a fact can unlock a
 * later tool directly to test it without playing the ones before. The facts check each tool's
 * timing, sounds and face sprite, then that the tray slides one slot and unlocks the next tool, up
 * to the ultrasound, which ends the level.
 */
using UnityEngine;
using Xunit;

public class ClinicTests : Play
{
	public ClinicTests() { Scene("clinic"); }

	string Face { get { return SpriteOf("FaceExpressionObj"); } }
	/// <summary>
	/// Enabling the tool's collider is all it takes to make it usable, bypassing the tray's own
	/// unlocking.
	/// </summary>
	static void Unlock(string tool) { C<BoxCollider2D>(tool).enabled = true; }

	[Fact]
	public void Chair_vibrates_for_two_seconds()
	{
		Do("down Chair");
		Assert.True(C<Animator>("Chair").enabled);
		Do("wait 2");
		Assert.False(C<Animator>("Chair").enabled);
	}

	[Fact]
	public void Oxygen_mask_on_the_face_for_three_and_a_half_seconds_then_the_tray_moves_on()
	{
		Do("touch OxygenMaskInCylinder FaceCollider");
		Assert.True(On("OxygenMaskInMouth") && Playing("OxygenSound"));
		Do("wait 3.5");
		Assert.True(!On("OxygenMaskInMouth") && !Playing("OxygenSound"));
		// 0.76 s after the mask comes off the face is NormalSmileyFace, and 1.5 s later the tray
		// has unlocked the BP checker.
		Do("wait 0.76");
		Assert.Equal("NormalSmileyFace", Face);
		Do("wait 1.5");
		Assert.True(C<BoxCollider2D>("BPCheckerInTable").enabled);
	}

	[Fact]
	public void BP_check_shows_the_readings_with_the_tube_sound()
	{
		Unlock("BPCheckerInTable");
		Do("touch BPCheckerInTable HandCollider");
		Assert.True(On("BPCheckSystem") && Playing("TubeSound"));
		// The reading changes every 0.5 s through these nine values, 4.5 s in all, and by the end
		// the tube sound has stopped.
		foreach (string reading in new[] { "40", "80", "60", "35", "61", "50", "80", "84", "90" })
		{
			Assert.Equal(reading, C<TextMesh>("BPText").text);
			Do("wait 0.5");
		}
		Assert.False(Playing("TubeSound"));
		Do("wait 2.3");
		Assert.Equal("NormalSmileyFace", Face);
		Do("wait 1.5");
		Assert.True(C<BoxCollider2D>("OxygenMaskInCylinder").enabled && C<BoxCollider2D>("BPCheckerInTable").enabled);
		// By now the tray has slid left, putting ClinicItems1 past -2.8 on x.
		Assert.True(G("ClinicItems1").transform.localPosition.x < -2.8f);
	}

	[Fact]
	public void Pill_is_eaten_with_an_odd_face_and_the_tray_moves_on()
	{
		Unlock("MedicinePillToEat");
		Do("touch MedicinePillToEat FaceCollider");
		Assert.True(!On("MedicinePillToEat") && Saw("sound MedicinePillSound play"));
		Assert.Equal("OddFace", Face);
		Do("wait 2.5");
		Assert.False(On("ClinicItems0"));
	}

	[Fact]
	public void Stethoscope_plays_the_heartbeat_with_a_big_smile()
	{
		Unlock("StethoInTable");
		Do("touch StethoInTable BellyColliderForFaceExpression");
		Assert.True(On("StethoCheckUpSystem") && Playing("HeartBeatSound"));
		Assert.Equal("BigSmileyFace", Face);
		Do("wait 3.5");
		Assert.True(!On("StethoCheckUpSystem") && !Playing("HeartBeatSound") && On("StethoInTable"));
		Assert.Equal("NormalFace", Face);
		Do("wait 1.5");
		Assert.False(On("ClinicItems0"));
	}

	[Fact]
	public void Gel_grows_while_the_belly_is_rubbed_up_to_one_point_two()
	{
		Unlock("TubeGel");
		// Touching, leaving and touching again must still leave the gel and the rubbing hand
		// shown.
		Do("touch TubeGel BellyColliderForFaceExpression", "leave TubeGel BellyColliderForFaceExpression", "touch TubeGel BellyColliderForFaceExpression");
		Assert.True(On("GelInsideTube") && On("HandIconGelRub"));
		Do("drag BellyColliderForFaceExpression 0 0 1");
		// One unit of rubbing gives scale 1.125 on x, checked to three decimals. Two more stop it
		// between 1.2 and 1.21, and the tube is then hidden.
		Assert.Equal(1.125f, G("GelInsideTube").transform.localScale.x, 3);
		Assert.False(On("HandIconGelRub"));
		Do("drag BellyColliderForFaceExpression 0 0 2");
		Assert.InRange(G("GelInsideTube").transform.localScale.x, 1.2f, 1.21f);
		Assert.False(On("TubeGel"));
		Do("wait 2");
		// Finishing the gel does not enable the pill's collider.
		Assert.False(C<BoxCollider2D>("MedicinePillToEat").enabled);
	}

	[Fact]
	public void Ultrasound_shows_the_baby_and_levels_up()
	{
		Unlock("UltraSonoSmallWire");
		Do("touch UltraSonoSmallWire BellyColliderForFaceExpression");
		Assert.True(On("UltraSonoLongWire") && !On("UltraSonoSmallWire"));
		Do("wait 2.3");
		Assert.True(On("UltraSonoSystem") && On("UltraSonoIndicator") && Playing("UltraSonoSound"));
		Do("wait 4.5");
		Assert.True(On("CongratsBabyPanel") && !On("MomParent") && !On("UltraSonoSet") && Playing("BabyLaughSound"));
		// The level-up lands between 5.4 and 5.6 s after the congratulations panel appears.
		Do("wait 5.4");
		Assert.False(LevelUp);
		Do("wait 0.2");
		Assert.True(LevelUp);
	}

	[Fact]
	public void Belly_tap_laughs_but_not_while_the_mask_is_on()
	{
		Do("down BellyColliderForFaceExpression");
		Assert.Equal("BigSmileyFace", Face);
		// 1.8 s lets the big smile pass. With the mask on, a second belly tap plays no belly
		// sound, so the count stays at one.
		Do("wait 1.8", "touch OxygenMaskInCylinder FaceCollider", "down BellyColliderForFaceExpression");
		Assert.Equal(1, Count("sound BellySound play"));
	}

	[Fact]
	public void Back_plays_the_button_sound_and_loads_scene_one()
	{
		Do("down BackButton");
		Assert.True(Saw("sound ButtonSound play"));
		Assert.Equal(1, Application.requestedLevel);
	}

	[Fact]
	public void Tray_slides_one_slot_left_and_unlocks_the_next_tool()
	{
		Assert.True(C<BoxCollider2D>("OxygenMaskInCylinder").enabled && !C<BoxCollider2D>("BPCheckerInTable").enabled);
		// One MoveItems call, given 2 s, hides ClinicItems0 and puts ClinicItems4 between 1.5 and
		// 1.7 on x. It also unlocks the BP checker at full alpha, while the pill waits at half
		// alpha.
		Do("call MoveClinicItems MoveItems", "wait 2");
		Assert.False(On("ClinicItems0"));
		Assert.InRange(G("ClinicItems4").transform.localPosition.x, 1.5f, 1.7f);
		Assert.True(C<BoxCollider2D>("BPCheckerInTable").enabled);
		Assert.Equal(1f, Alpha("BPCheckerInTable"));
		Assert.Equal(0.5f, Alpha("MedicinePillToEat"));
	}

	[Fact]
	public void Tray_pins_the_ultrasound_and_with_no_slots_left_only_unlocks_it()
	{
		// After four moves ClinicItems5 sits at (1, 0.14, 0) with its wire still locked. A fifth
		// move leaves it in place but enables the wire and shows the set at alpha 1.
		for (int i = 0; i < 4; i++) Do("call MoveClinicItems MoveItems", "wait 2");
		Assert.Equal(new Vector3(1, 0.14f, 0), G("ClinicItems5").transform.localPosition);
		Assert.False(C<BoxCollider2D>("UltraSonoSmallWire").enabled);
		Do("call MoveClinicItems MoveItems");
		Assert.True(C<BoxCollider2D>("UltraSonoSmallWire").enabled);
		Assert.Equal(1f, Alpha("UltraSonoSet"));
		Assert.Equal(new Vector3(1, 0.14f, 0), G("ClinicItems5").transform.localPosition);
	}
}
