/*
 * Holds each sound of the 2D scenes as its own AudioSource, and each Play method starts its own
 * source. The exception is PlayRhymesSound, which swaps a clip from Rhymes into the single
 * RhymesSound source. Awake stores the component in the static instance.
 */
using UnityEngine;

/// <summary>
/// Holds every sound of the 2D scenes; each Play method plays its own source.
/// </summary>
public class SoundManager : MonoBehaviour {
	/// <summary>
	/// Whichever SoundManager ran Awake last is the one held here.
	/// </summary>
	public static SoundManager instance;

	public AudioSource BabyLaughSound, BabyCrySound, PowderSound, MilkDrinkSound, UltraSonoSound, HeartBeatSound, OxygenSound, TubeSound;
	public AudioSource RhymesSound, BackGroundMusic, MixtureMachineSound, JuicePourSound, JuiceDrinkSound;
	public AudioSource ButtonSound, BabyMouthPieceSound, MedicinePillSound, BellySound, DeliciousVoiceSound, TickSound, AppleEatSound;
	/// <summary>
	/// When the array is empty, Scenes fills it with three clips.
	/// </summary>
	public AudioClip[] Rhymes;
	/// <summary>
	/// This starts at 0 and keeps its place between calls, so steps add up.
	/// </summary>
	int currentRhyme;

	void Awake () {
		instance = this;
	}

	public void PlayBabyLaughSound () { BabyLaughSound.Play (); }
	public void PlayBabyCrySound () { BabyCrySound.Play (); }
	public void PlayPowderSound () { PowderSound.Play (); }
	public void PlayDrinkMilkSound () { MilkDrinkSound.Play (); }
	public void PlayUltraSonoSound () { UltraSonoSound.Play (); }
	public void PlayHeartBeatSound () { HeartBeatSound.Play (); }
	public void PlayOxygenSound () { OxygenSound.Play (); }
	public void PlayTubeSound () { TubeSound.Play (); }
	public void PlayBackgroundMusic () { BackGroundMusic.Play (); }
	public void PlayMixtureMachineSound () { MixtureMachineSound.Play (); }
	public void PlayJuicePourSound () { JuicePourSound.Play (); }
	public void PlayJuiceDrinkSound () { JuiceDrinkSound.Play (); }
	public void PlayButtonSound () { ButtonSound.Play (); }
	public void PlayBabyMouthPieceSound () { BabyMouthPieceSound.Play (); }
	public void PlayMedicinePillSound () { MedicinePillSound.Play (); }
	public void PlayBellySound () { BellySound.Play (); }
	public void PlayDeliciousVoiceSound () { DeliciousVoiceSound.Play (); }
	public void PlayTickSound () { TickSound.Play (); }
	public void PlayAppleEatSound () { AppleEatSound.Play (); }

	/// <summary>
	/// Plays the rhyme step places from the current one, wrapping round; 0 replays the current one.
	/// </summary>
	public void PlayRhymesSound (int step) {
		// The double modulo keeps the index in range for negative steps: with 3 rhymes, current 0
		// and step -1, (-1 % 3 + 3) % 3 gives 2. With no rhymes, the integer modulo by zero throws
		// DivideByZeroException.
		currentRhyme = ((currentRhyme + step) % Rhymes.Length + Rhymes.Length) % Rhymes.Length;
		RhymesSound.clip = Rhymes [currentRhyme];
		RhymesSound.Play ();
	}
}
