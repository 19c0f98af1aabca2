/*
 * xUnit facts for the home scene through the Play fixture. Each fact loads the scene itself, at a
 * level where its task needs one: 2 for the kitchen and juice, 8 for pills and 14 for cakes. It
 * then plays input commands and waits, and asserts on active objects, sounds, colliders, animator
 * flags, the face sprite, positions, alpha and the requested scene. They cover the opening fade,
 * the rhymes player and its volume bars, eating and drinking, the move to the kitchen and its
 * juice machine, the back and play buttons, the flickering lights, blinking and the shared counter
 * behind level-ups.
 */
using UnityEngine;
using Xunit;

public class HomeTests : Play
{
	string Face { get { return SpriteOf("FaceExpressionObj"); } }

	[Fact]
	public void Opening_fades_for_two_seconds_at_home_and_in_the_kitchen_on_level_two()
	{
		Scene("home");
		// After 2.1 s the fade is over and its animator is off. Loading at level 2 opens straight
		// in the kitchen.
		Do("wait 2.1");
		Assert.False(On("FadeInOut"));
		Assert.False(C<Animator>("FadeInOut").enabled);
		Assert.True(On("HomeScreenBG") && On("TableStaffs") && On("MomInHome") && !On("KitchenScreenBG"));
		Scene("home", 2);
		Assert.True(On("KitchenScreenBG") && On("KitchenStaffs") && On("MomInHome") && !On("HomeScreenBG"));
	}

	[Fact]
	public void Rhymes_play_on_the_belly_change_with_next_and_previous_and_stop_levels_up()
	{
		Scene("home");
		Do("touch HeadPhoneOnTable BellyColliderForFaceExpression");
		Assert.True(On("iPodSystemPanel") && Playing("RhymesSound") && !Playing("BackGroundMusic"));
		Assert.False(C<BoxCollider2D>("FruitBasketCollider").enabled);
		Assert.Equal("Rhymes0", C<AudioSource>("RhymesSound").clip.name);
		Do("down iPodNext");
		Assert.Equal("Rhymes1", C<AudioSource>("RhymesSound").clip.name);
		// From Rhymes1, two previous presses give Rhymes2, so previous wraps round from Rhymes0 to
		// Rhymes2.
		Do("down iPodPrevious", "down iPodPrevious");
		Assert.Equal("Rhymes2", C<AudioSource>("RhymesSound").clip.name);
		// One volume-down step leaves the volume at 0.8, compared to three decimals.
		Do("down iPodVolumeDown");
		Assert.Equal(0.8f, C<AudioSource>("RhymesSound").volume, 3);
		Do("down iPodStop", "wait 1.1");
		Assert.True(!On("iPodSystemPanel") && Playing("BackGroundMusic") && !Playing("RhymesSound") && LevelUp);
		Assert.True(C<BoxCollider2D>("FruitBasketCollider").enabled);
	}

	[Fact]
	public void Cake_is_eaten_with_a_smile_and_the_third_levels_up_level_fourteen()
	{
		Scene("home", 14);
		Do("touch CakePastryOnTable FaceCollider");
		Assert.Equal("NormalSmileyFace", Face);
		Assert.False(On("CakePastryOnTable"));
		// Each cake keeps the pastry hidden for 0.8 s. The level-up comes within 0.1 s of the
		// third cake's touch, not after the usual 0.8 s.
		Do("wait 0.8");
		Assert.True(On("CakePastryOnTable") && Saw("sound DeliciousVoiceSound play"));
		Assert.Equal("NormalFace", Face);
		Do("touch CakePastryOnTable FaceCollider", "wait 0.8");
		Assert.False(LevelUp);
		Do("touch CakePastryOnTable FaceCollider", "wait 0.1");
		Assert.True(LevelUp);
	}

	[Fact]
	public void Pill_is_swallowed_with_an_odd_face_and_the_third_levels_up_level_eight()
	{
		Scene("home", 8);
		Do("touch MedicinePillToEat FaceCollider");
		Assert.True(Saw("sound MedicinePillSound play") && !On("MedicinePillToEat"));
		Assert.Equal("OddFace", Face);
		Do("wait 0.8", "touch MedicinePillToEat FaceCollider", "wait 0.8", "touch MedicinePillToEat FaceCollider", "wait 0.1");
		Assert.True(LevelUp);
	}

	[Fact]
	public void Basket_tap_moves_the_mother_to_the_kitchen()
	{
		Scene("home");
		Do("down FruitBasketCollider");
		Assert.True(On("KitchenScreenBG") && On("KitchenStaffs") && On("MomInKitchen") && !On("MomInHome") && !On("HomeScreenBG"));
		// In the kitchen the hand icon sits at x = 2.
		Assert.Equal(2f, G("HandIcon").transform.localPosition.x);
	}

	[Fact]
	public void Juice_is_made_from_every_fruit_then_poured_on_the_machine_tap()
	{
		Scene("home", 2);
		for (int i = 0; i < 3; i++)
		{
			// Each fruit is pressed, dropped on the machine and given 0.1 s. After all three,
			// three ticks have played, the machine sound has played and the juice shows at y scale
			// 0.66.
			Do("down Fruits" + i, "touch Fruits" + i + " MixtureMachineCollider", "wait 0.1");
			Assert.False(On("Fruits" + i));
		}
		Assert.Equal(3, Count("sound TickSound play"));
		Assert.True(Saw("sound MixtureMachineSound play") && On("JuiceLid"));
		Assert.Equal(0.66f, G("JuiceInMachine").transform.localScale.y);
		Do("wait 1");
		Assert.True(On("GlassParent") && On("HandIcon") && C<BoxCollider2D>("MixtureMachineParent").enabled);
		Do("down MixtureMachineParent");
		// Tapping the machine sets TouchedOnMixture and enables the glass animator. 4 s then
		// covers the pour sound from start to stop, after which the glass can be picked up.
		Assert.True(C<Animator>("MixtureMachineParent").GetBool("TouchedOnMixture") && C<Animator>("GlassParent").enabled);
		Do("wait 4");
		Assert.True(Saw("sound JuicePourSound play") && Saw("sound JuicePourSound stop"));
		Assert.True(C<BoxCollider2D>("GlassParent").enabled && On("HandIconJuiceGlass"));
		Do("wait 1");
		Assert.True(LevelUp);
	}

	[Fact]
	public void Drink_shrinks_the_held_glass_and_ends_with_the_check_up_panel()
	{
		Scene("home");
		G("GlassParent").SetActive(true);
		C<BoxCollider2D>("GlassParent").enabled = true;
		Assert.Equal(0f, Alpha("JuiceInGlass"));
		Do("down GlassParent");
		// Held, the glass scales to 0.7 and its juice shows at full alpha. 0.1 s after release it
		// is back at scale 1, to two decimals.
		Assert.Equal(0.7f, G("GlassParent").transform.localScale.x, 3);
		Assert.Equal(1f, Alpha("JuiceInGlass"));
		Do("up GlassParent", "wait 0.1");
		Assert.Equal(1f, G("GlassParent").transform.localScale.x, 2);
		Do("down GlassParent", "touch GlassParent FaceCollider", "wait 0.1");
		// Dropped on the face, the glass is no longer draggable. 2.5 s later the check-up panel
		// shows, and PlayedHomeScene is stored as Yes.
		Assert.False(C<ToolButton>("GlassParent").Draggable);
		Assert.True(Saw("sound JuiceDrinkSound play") && On("GlassDrink"));
		Assert.Equal("DrinkFace", Face);
		Do("wait 2.5");
		Assert.True(On("NeedCheckUpPanel") && !On("KitchenStaffs"));
		Assert.Equal("Yes", PlayerPrefs.GetString("PlayedHomeScene"));
	}

	[Fact]
	public void Apple_is_eaten_and_comes_back()
	{
		Scene("home");
		Do("down AppleInHand");
		Assert.True(!On("AppleInHand") && Saw("sound AppleEatSound play"));
		Assert.Equal("DrinkFace", Face);
		Do("wait 0.8");
		Assert.Equal("NormalFace", Face);
		Do("wait 0.8");
		Assert.True(On("AppleInHand"));
	}

	[Fact]
	public void Belly_tap_laughs_only_from_the_normal_face()
	{
		Scene("home");
		Do("down BellyColliderForFaceExpression");
		Assert.Equal("BigSmileyFace", Face);
		// A tap while the big smile shows is ignored, so only one belly sound plays, and the face
		// is normal again by 1.8 s.
		Do("down BellyColliderForFaceExpression", "wait 1.8");
		Assert.Equal(1, Count("sound BellySound play"));
		Assert.Equal("NormalFace", Face);
	}

	[Fact]
	public void Back_goes_to_scene_one_from_home_two_from_the_kitchen_and_play_to_three()
	{
		Scene("home");
		Do("down BackButton");
		Assert.Equal(1, Application.requestedLevel);
		// After the basket tap the kitchen is current, so back asks for scene 2 and play asks for
		// 3.
		Do("down FruitBasketCollider", "down BackButton");
		Assert.Equal(2, Application.requestedLevel);
		Do("down PlayButton");
		Assert.Equal(3, Application.requestedLevel);
	}

	[Fact]
	public void Lights_flicker_four_times_and_ignore_a_second_tap()
	{
		Scene("home");
		Do("down Lights");
		Assert.True(C<SpriteRenderer>("Lights").enabled);
		// One tap dims the light-off sprites and GUI textures to alpha 0.8, and a second tap
		// changes nothing. The flicker ends between 1.4 and 1.6 s, restoring alpha 1.
		Assert.Equal(0.8f, Alpha("SpritesInLightOff0"), 3);
		Assert.Equal(0.8f, C<GUITexture>("TexturesInLightOff0").color.a, 3);
		Do("down Lights");
		Assert.Equal(0.8f, Alpha("SpritesInLightOff0"), 3);
		Do("wait 1.4");
		Assert.True(C<SpriteRenderer>("Lights").enabled);
		Do("wait 0.2");
		Assert.False(C<SpriteRenderer>("Lights").enabled);
		Assert.Equal(1f, Alpha("SpritesInLightOff0"), 3);
	}

	[Fact]
	public void Blink_every_five_seconds_stops_once_another_face_shows()
	{
		Scene("home");
		Do("wait 5");
		Assert.True(On("ClosedEye"));
		Do("wait 0.5");
		Assert.False(On("ClosedEye"));
		// Over 19.9 s, which crosses several five-second marks, the eyes close only once, because
		// the belly tap's face stops the blinking.
		Do("wait 4.4", "down BellyColliderForFaceExpression", "wait 10");
		Assert.Equal(1, Count("ClosedEye on"));
	}

	[Fact]
	public void Shared_counter_takes_cakes_from_the_normal_face_pills_from_any_and_points_the_hand_at_the_basket()
	{
		Scene("home", 14);
		// The cake offered during the big smile is refused, while the pill and the later cake
		// count. That makes two of the three a level-up needs, so none fires.
		Do("down BellyColliderForFaceExpression", "touch CakePastryOnTable FaceCollider", "wait 1");
		Do("touch MedicinePillToEat FaceCollider", "wait 0.8", "touch CakePastryOnTable FaceCollider", "wait 1");
		Assert.False(LevelUp);
		Assert.False(On("HandIcon"));
		Do("touch HeadPhoneOnTable BellyColliderForFaceExpression", "down iPodStop", "wait 1.1");
		Assert.True(On("HandIcon"));
		// Stopping the rhymes then points the hand at the basket, at x = -3.
		Assert.Equal(-3f, G("HandIcon").transform.localPosition.x);
	}

	[Fact]
	public void Pill_drop_without_a_new_contact_does_nothing()
	{
		Scene("home");
		// A second trigger call from the same FaceCollider, with no leave in between, plays no
		// second pill sound.
		Do("touch MedicinePillToEat FaceCollider", "call HomeScreenManager MedicinePillTriggerEnter FaceCollider");
		Assert.Equal(1, Count("sound MedicinePillSound play"));
	}

	[Fact]
	public void Volume_bars_keep_one_lit_at_the_bottom_and_five_at_the_top()
	{
		Scene("home");
		Do("touch HeadPhoneOnTable BellyColliderForFaceExpression");
		for (int i = 0; i < 6; i++) Do("down iPodVolumeDown");
		Assert.True(On("VolumeBar0") && !On("VolumeBar1"));
		for (int i = 0; i < 6; i++) Do("down iPodVolumeUp");
		Assert.True(On("VolumeBar4"));
		Assert.Equal(1f, C<AudioSource>("RhymesSound").volume);
	}
}
