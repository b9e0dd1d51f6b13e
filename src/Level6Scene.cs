using UnityEngine;
using System.Collections;

/// <summary>
/// Gem hunt level: tapping 8 gems before the 60-second clock runs out completes the level.
/// </summary>
public class Level6Scene : BaseMenu {

	bool isLevelPurchased = false;
	int score =0;

	public int number_of_objects;
	public GameObject object_particle;
	public GameObject wrong_tap_image;
	public UILabel purpleLabel;
	public UILabel greenLabel;
	public UILabel blueLabel;
	public UILabel orangeLabel;
	public UILabel scoreLb;
	public UILabel timeLb;
	public GameObject storyBoardPanel;
	public GameObject storyBoardBase;
	public GameObject doneParticle;
	public GameObject hintParticle;
	public GameObject lockPreview;

	public GameObject NuttyParentalGate;

	/// <summary>
	/// Seconds left; StartTimer lowers it once per second and ends the game at 0.
	/// </summary>
	private int clockTick =60;
	private Hashtable levelLabels;
	// Use this for initialization
	void Start () {

		UniversalAnalytics.LogScreenView ("Level 6");

		//GA log for funnel analysis
		UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 6 Started", 1);

		if(PlayerPrefs.GetString("IsLevel6UniqueUser") != "True")
		{
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 6 - First Time Played ", 1);
			PlayerPrefs.SetString("IsLevel6UniqueUser","True");
			PlayerPrefs.Save();
		}
		//Hashtable for gem obj label mapping
		levelLabels = new Hashtable ();

		// Keys must match the gem objects' names exactly, since ObjectsBtnCallBack looks up labels
		// by obj.name.
		levelLabels.Add("purpleJem", purpleLabel);
		levelLabels.Add("greenJem", greenLabel);
		levelLabels.Add("blueJem", blueLabel);
		levelLabels.Add("orangeJem", orangeLabel);

		//Hacked logic
		storyBoardPanel.SetActive (true);
	}
	
	void Update()
	{
		//Check for purchase
		if( PlayerPrefs.GetString("com.prideto.fashionfiasco.levels") == "True" && !isLevelPurchased)
		{
			//Set lock state in-app purchase success from the store
			lockPreview.SetActive(false);

			//Start the timer; while the storyboard shows, HideStoryBoard starts it
			if (!storyBoardPanel.activeSelf)
				InvokeRepeating ("StartTimer", 1, 1);

			isLevelPurchased = true;
		}
	}

	void StartTimer()
	{
		// Decrements before showing, so the first tick shows 59 and the last shows 0.
		timeLb.text = (clockTick -=1) + "";
		
		if(clockTick == 0)
		{
			CancelInvoke ("StartTimer");

			//Show game over
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.GameOver);
		}
	}

	//Level is locked, so open store popup to purchase the level
	void OpenStorePopUp()
	{
		NuttyParentalGate.GetComponent <TweenPosition> ().PlayForward ();
	}

	void HideStoryBoard()
	{
		//Show bird helper
		hintParticle.SetActive(true);

		//Hide Storyboard
		storyBoardPanel.SetActive (false);

		//Check for IAP purchase state
		if (PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels") == "True") {
			//Start the timer
			InvokeRepeating ("StartTimer", 1, 1);
		}
		else {
			Invoke ("OpenStorePopUp", 0.1f);
		}
	}
	
	//Updating score
	void UpdateScore()
	{
		// Each gem collider is disabled after one tap, so the score rises once per gem; 8 ends the
		// level.
		scoreLb.text = (score +=1) + "";
		
		//Game end
		if(score == 8)
		{	
			//Stop the clock so it can't end the won level
			CancelInvoke ("StartTimer");

			Singleton<SoundManager>.Instance.PlayLongSparkleSound();
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 6 Completed", 1);
			doneParticle.particleEmitter.emit = true;

			//Delay for animation to play and avoid asset loading
			Invoke ("NavigateToMap", 2f);
		}
	}

	void NavigateToMap()
	{
		doneParticle.particleEmitter.emit = false;

		//Save game state of level six
		PlayerPrefs.SetString ("LevelSixDone", "True");
		PlayerPrefs.Save();

		Resources.UnloadUnusedAssets();

		//Back to map
		Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.MapScene);
	}

	//Storyboard cross button
	public void StoryboardCrossBtnClicked()
	{
		//Play button click sound
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		
		//Moving down the story board
		storyBoardBase.GetComponents<TweenPosition>()[1].PlayForward();
		
		Invoke ("HideStoryBoard", 1f);
	}
	
	//Crystal items button call back
	public void ObjectsBtnCallBack(GameObject obj)
	{
		//hide bird helper
		hintParticle.SetActive (false);

		//Stop reclicking
		obj.collider.enabled = false;

		//Move particles in position
		object_particle.transform.localPosition = obj.transform.localPosition;
		object_particle.particleEmitter.emit = true;
		
		//Play puff sound
		Singleton<SoundManager>.Instance.PlayShimmerSound();
		
		//Play animation for object selection
		obj.GetComponent<TweenScale>().PlayForward();
		
		//Update Tool tips count
		int labelCount = int.Parse(((UILabel)levelLabels[obj.name]).text);
		((UILabel)levelLabels[obj.name]).text = (labelCount +=1) + "";
		UpdateScore();
		
		//Hide paticles after one playthrough
		Invoke ("HideParticles" , 0.3f);
	}

	//Animate the predefined red cross image on wrong click
	public void WrongClickCallBack()
	{
		// Uses the first touch, so this must be called from a touch; with no touch active GetTouch
		// throws.
		wrong_tap_image.transform.position = GameObject.FindGameObjectWithTag("Camera").camera.ScreenToWorldPoint (Input.GetTouch(0).position);
		wrong_tap_image.GetComponent<TweenAlpha>().PlayForward();
	}
	
	//Hide Particles for item selection 
	public void HideParticles()
	{
		object_particle.particleEmitter.emit = false;		
	}
}
