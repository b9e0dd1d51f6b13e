/*
 * Plays the game's sounds by clip name from the Sounds folder of Resources, through three
 * AudioSources that Awake adds to this object. Music and the in-game loops each hold a source of
 * their own, so starting a track replaces only the track of its own kind. One-shot effects share a
 * third source and can overlap. The public methods only choose the clip name and the source. Every
 * Play or Stop call needs Awake to have run first, as the sources stay null until then.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds, loaded by name from Resources/Sounds: music and the in-game loops
/// (shower, dryer, pump, spray) each loop on their own source, every other sound plays once.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
	/// <summary>
	/// Carries Background or MenuBackground, one at a time.
	/// </summary>
	private AudioSource musicSource;
	/// <summary>
	/// Carries Dryer, Pump, Shower or WaterSpray; starting one replaces the last, and
	/// StopInGameLoop ends whichever is running.
	/// </summary>
	private AudioSource loopSource;
	private AudioSource effectSource;

	void Awake ()
	{
		musicSource = gameObject.AddComponent<AudioSource> ();
		loopSource = gameObject.AddComponent<AudioSource> ();
		effectSource = gameObject.AddComponent<AudioSource> ();
	}

	/// <summary>
	/// Puts the clip in place of the one the source held and plays it looped from the start.
	/// </summary>
	private void PlayLooping (AudioSource source, string clipName)
	{
		source.clip = Resources.Load<AudioClip> ("Sounds/" + clipName);
		source.loop = true;
		source.Play ();
	}

	private void PlayOnce (string clipName)
	{
		effectSource.PlayOneShot (Resources.Load<AudioClip> ("Sounds/" + clipName));
	}

	public void PlayBackgroundSound ()
	{
		PlayLooping (musicSource, "Background");
	}

	public void PlayButtonClickSound ()
	{
		PlayOnce ("ButtonClick");
	}

	public void PlayDoneSound ()
	{
		PlayOnce ("Done");
	}

	public void PlayDryerSound ()
	{
		PlayLooping (loopSource, "Dryer");
	}

	public void PlayEndGameSound ()
	{
		PlayOnce ("EndGame");
	}

	public void PlayFeedbackSound ()
	{
		PlayOnce ("Feedback");
	}

	public void PlayGirlCryingSound ()
	{
		PlayOnce ("GirlCrying");
	}

	public void PlayHairPluckSound ()
	{
		PlayOnce ("HairPluck");
	}

	public void PlayLevelFiveEnterSound ()
	{
		PlayOnce ("LevelFiveEnter");
	}

	/// <summary>
	/// index is appended as it is, so 2 loads Sounds/LevelFiveToolsUse2; the other ToolsUse methods
	/// name their clips the same way.
	/// </summary>
	public void PlayLevelFiveToolsUseSound (int index)
	{
		PlayOnce ("LevelFiveToolsUse" + index);
	}

	public void PlayLevelFourEnterSound ()
	{
		PlayOnce ("LevelFourEnter");
	}

	public void PlayLevelFourToolsUseSound (int index)
	{
		PlayOnce ("LevelFourToolsUse" + index);
	}

	public void PlayLevelOneEnterSound ()
	{
		PlayOnce ("LevelOneEnter");
	}

	public void PlayLevelOneToolsUseSound (int index)
	{
		PlayOnce ("LevelOneToolsUse" + index);
	}

	public void PlayLevelThreeEnterSound ()
	{
		PlayOnce ("LevelThreeEnter");
	}

	public void PlayLevelThreeToolsUseSound (int index)
	{
		PlayOnce ("LevelThreeToolsUse" + index);
	}

	public void PlayLevelTwoEnterSound ()
	{
		PlayOnce ("LevelTwoEnter");
	}

	public void PlayLevelTwoToolsUseSound (int index)
	{
		PlayOnce ("LevelTwoToolsUse" + index);
	}

	public void PlayLongSparkleSound ()
	{
		PlayOnce ("LongSparkle");
	}

	public void PlayMenuBackgroundSound ()
	{
		PlayLooping (musicSource, "MenuBackground");
	}

	public void PlayMinigameWrongAttemptSound ()
	{
		PlayOnce ("MinigameWrongAttempt");
	}

	public void PlayNailPluckingSound ()
	{
		PlayOnce ("NailPlucking");
	}

	public void PlayPimplePopperSound ()
	{
		PlayOnce ("PimplePopper");
	}

	public void PlayPopUpSound ()
	{
		PlayOnce ("PopUp");
	}

	public void PlayPumpSound ()
	{
		PlayLooping (loopSource, "Pump");
	}

	public void PlayShimmerSound ()
	{
		PlayOnce ("Shimmer");
	}

	public void PlayShowerSound ()
	{
		PlayLooping (loopSource, "Shower");
	}

	public void PlaySparkleSound ()
	{
		PlayOnce ("Sparkle");
	}

	public void PlayTweezerSound ()
	{
		PlayOnce ("Tweezer");
	}

	public void PlayWaterDropSound ()
	{
		PlayOnce ("WaterDrop");
	}

	public void PlayWaterSpraySound ()
	{
		PlayLooping (loopSource, "WaterSpray");
	}

	/// <summary>
	/// Music and effects already started keep playing.
	/// </summary>
	public void StopInGameLoop ()
	{
		loopSource.Stop ();
	}
}
