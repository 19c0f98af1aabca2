/*
 * xUnit facts that drive the baby scene through the shared Play fixture. Each fact loads the
 * scene, sometimes at a given level number, feeds it scripted input commands and waits, then
 * asserts on which objects are on, which sounds play, sprite names, alpha values and whether a
 * level-up fired. Together they fix the timing of each care task (tears, nappy, pacifier, milk,
 * powder, toy), the rule that only one condition runs at a time, the idle nappy timer, blinking,
 * the back button and the game-complete panel.
 */
using UnityEngine;
using Xunit;

public class BabyTests : Play
{
	/// <summary>
	/// Two units of rubbing per eye, joined by '|' and split back into two commands by Wiped; one
	/// unit only halves a tear's alpha, as the first fact shows.
	/// </summary>
	const string Wipe = "rub EyeWaterLeft Tissue 2|rub EyeWaterRight Tissue 2";
	void Wiped() { Do(Wipe.Split('|')); }

	[Fact]
	public void Tears_wiped_with_the_tissue_stop_the_crying_and_level_up_level_seventeen()
	{
		Scene("baby", 17);
		Do("down Tissue");
		Assert.True(On("CryingFace") && Playing("BabyCrySound"));
		// One unit of rubbing takes the left tear to alpha 0.5, checked to two decimals. A second
		// unit on the left plus 1.6 on the right then stops the crying, while the early-release
		// fact shows that 1 on the right is not enough.
		Do("rub EyeWaterLeft Tissue 1");
		Assert.Equal(0.5f, Alpha("EyeWaterLeft"), 2);
		Do("rub EyeWaterLeft Tissue 1", "rub EyeWaterRight Tissue 1.6", "up Tissue");
		Assert.True(!On("CryingFace") && !Playing("BabyCrySound") && Playing("BabyLaughSound") && On("HappyEffect"));
		// Waiting 2.1 s lets the happy effect run out before the level-up is checked.
		Do("wait 2.1");
		Assert.True(!On("HappyEffect") && LevelUp);
		// After the task, a new press on the tissue leaves the right tear at full alpha again.
		Do("down Tissue");
		Assert.Equal(1f, Alpha("EyeWaterRight"));
	}

	[Fact]
	public void Diaper_is_changed_on_the_nappy_collider_and_levels_up_level_twenty()
	{
		Scene("baby", 20);
		Do("down NormalNappyIcon");
		Assert.True(On("WetNappy") && On("GlowOnNappy") && On("BabyCryOnly") && Playing("BabyCrySound"));
		Do("touch NormalNappyIcon NappyCollider");
		Assert.True(!On("WetNappy") && On("EffectOnNappy") && Playing("BabyLaughSound"));
		// 1.8 s covers the nappy effect, after which the normal nappy icon is back.
		Do("wait 1.8");
		Assert.True(!On("EffectOnNappy") && On("NormalNappyIcon") && LevelUp);
	}

	[Fact]
	public void Pacifier_stays_on_the_mouth_and_levels_up_level_nineteen()
	{
		Scene("baby", 19);
		Do("touch MouthPieceIcon FaceCollider");
		Assert.True(On("MouthPieceOnMouth") && !On("MouthPieceIcon") && Saw("sound BabyMouthPieceSound play"));
		// By 3.6 s the pacifier has left the mouth and its icon shows again.
		Do("wait 3.6");
		Assert.True(!On("MouthPieceOnMouth") && On("MouthPieceIcon") && LevelUp);
	}

	[Fact]
	public void Milk_is_drunk_for_three_seconds_and_levels_up_level_sixteen()
	{
		Scene("baby", 16);
		Do("touch MilkBottleIcon FaceCollider");
		Assert.True(On("DrinkMilkExpression") && !On("NormalFaceExpression") && On("MilkBottleOnMouth") && Playing("MilkDrinkSound"));
		Do("wait 3.1");
		Assert.True(!On("DrinkMilkExpression") && On("NormalFaceExpression") && !Playing("MilkDrinkSound") && LevelUp);
	}

	[Fact]
	public void Toy_tap_shows_the_next_toy_and_an_odd_face_for_half_a_second()
	{
		Scene("baby");
		Do("down Toy");
		Assert.Equal("Toys0", SpriteOf("Toy"));
		Assert.Equal("Toys1", SpriteOf("ToyInHand"));
		Assert.True(On("OddFaceEXpression") && !On("NormalFaceExpression"));
		Do("wait 0.5");
		Assert.True(!On("OddFaceEXpression") && On("NormalFaceExpression"));
		// With the crying task running, a toy tap no longer brings the odd face.
		Do("down Tissue", "down Toy");
		Assert.False(On("OddFaceEXpression"));
	}

	[Fact]
	public void Toy_wraps_round_after_the_last()
	{
		Scene("baby");
		// Four taps land on the same sprites as one tap, so the toys repeat every three taps.
		Do("down Toy", "down Toy", "down Toy", "down Toy");
		Assert.Equal("Toys0", SpriteOf("Toy"));
		Assert.Equal("Toys1", SpriteOf("ToyInHand"));
	}

	[Fact]
	public void Powder_tilts_the_icon_while_pressed_and_levels_up_level_eighteen()
	{
		Scene("baby", 18);
		Do("down PowderIcon");
		Assert.True(On("PowderEffect") && Playing("PowderSound"));
		// Pressed, the icon's z angle reads 120 degrees and, released, 30, both read back through
		// eulerAngles and compared to two decimals.
		Assert.Equal(120f, G("PowderIcon").transform.localEulerAngles.z, 2);
		Do("up PowderIcon");
		Assert.True(!On("PowderEffect") && !Playing("PowderSound") && LevelUp);
		Assert.Equal(30f, G("PowderIcon").transform.localEulerAngles.z, 2);
	}

	[Fact]
	public void All_done_shows_the_game_complete_panel()
	{
		Scene("baby");
		Do("down PowderIcon", "up PowderIcon", "down Toy", "down Tissue", "touch MilkBottleIcon FaceCollider");
		Wiped();
		// The panel stays off while the milk is first offered during the crying and right after
		// the tears are wiped. It shows only half a second after the milk is given again.
		Do("up Tissue", "wait 0.5");
		Assert.False(On("GameCompletePanel"));
		Do("touch MilkBottleIcon FaceCollider");
		Assert.False(On("GameCompletePanel"));
		Do("wait 0.5");
		Assert.True(On("GameCompletePanel"));
	}

	[Fact]
	public void Back_stops_the_crying_and_loads_scene_one()
	{
		Scene("baby");
		Do("down Tissue", "down BackButton");
		Assert.True(Saw("sound ButtonSound play") && !Playing("BabyCrySound"));
		// The back button asks for scene index 1, which the fact reads from
		// Application.requestedLevel.
		Assert.Equal(1, Application.requestedLevel);
	}

	[Fact]
	public void Blink_every_three_seconds_for_a_fifth_of_a_second()
	{
		Scene("baby");
		// Eyes close by the 3 s mark and are open again 0.2 s later.
		Do("wait 3");
		Assert.True(On("ClosedEye"));
		Do("wait 0.2");
		Assert.False(On("ClosedEye"));
	}

	[Fact]
	public void One_condition_at_a_time_refuses_a_task_while_another_runs()
	{
		Scene("baby");
		// Milk runs first, so the tissue press and the pacifier touch are both refused. Once the 3
		// s of milk end, the nappy wets on press and a later tissue press is refused in its turn.
		Do("touch MilkBottleIcon FaceCollider", "down Tissue", "touch MouthPieceIcon FaceCollider");
		Assert.False(On("CryingFace") || On("MouthPieceOnMouth"));
		Do("wait 3.1", "down NormalNappyIcon", "down Tissue");
		Assert.True(On("WetNappy"));
		Assert.False(On("CryingFace"));
	}

	[Fact]
	public void Tissue_released_too_early_leaves_the_baby_crying()
	{
		Scene("baby", 17);
		Do("down Tissue", "rub EyeWaterLeft Tissue 2", "rub EyeWaterRight Tissue 1", "up Tissue", "wait 2.1");
		Assert.True(On("CryingFace") && Playing("BabyCrySound") && !LevelUp);
	}

	[Fact]
	public void Nappy_wets_itself_after_ten_seconds_only_when_idle()
	{
		Scene("baby");
		// Ten idle seconds wet the nappy. A fresh load that starts the milk at 8 s keeps it dry at
		// 10.5 s.
		Do("wait 10");
		Assert.True(On("WetNappy") && On("GlowOnNappy") && Playing("BabyCrySound"));
		Scene("baby");
		Do("wait 8", "touch MilkBottleIcon FaceCollider", "wait 2.5");
		Assert.False(On("WetNappy"));
	}
}
