/*
 * Runs a timed sorting mini-game. Random item clones are queued in a grid, and the player sends
 * the front item left if it is tagged Shoe or right if it is tagged Dress. Goal, item count and
 * reward key are looked up by GameManager.minigameLevelIndex. After the sort popup's OK button, a
 * one-second repeating timer counts clockTick down toward game over, and each wrong sort costs
 * three seconds.
 */
using UnityEngine;
using System.Collections;

public class MiniGame : BaseMenu
{
	public GameObject shoeBase;
	public GameObject dressBase;
	public GameObject shoeBaseCol;
	public GameObject dressBaseCol;
	public GameObject pauseBtn;
	public GameObject resumeBtn;
	public GameObject congratulationBoxBtn;
	public GameObject pauseBg;
	public GameObject objectGrid;
	public GameObject[] objectItems;

	public Transform objParent;
	public UILabel scoreLb;
	public UILabel timeLb;
	public GameObject congratulationPopUp;
	public GameObject sortPopUp;
	public UILabel sortItemsLb;
	public GameObject starParticle;
	public GameObject scoreBoard;

	public GameObject[] minigameGiftsObjects;

	private int score;
	public int clockTick = 60;
	/// <summary>
	/// Holds the clones in grid order. Only the front element is judged by the sort buttons, and
	/// destroyed clones compare as null and are skipped.
	/// </summary>
	private Queue objQueue;

	/// <summary>
	/// ShowRandomObject spawns the level's sortingItemsCount entry minus 10 items.
	/// levelwiseScoreCount gives the starting score that UpdateScore counts down.
	/// </summary>
	public int[] sortingItemsCount;

	public int[] levelwiseScoreCount;
	public string[] levelwiseMinigameToolsString;
	private GameObject objectClone;
	// Use this for initialization
	void Start()	
	{
		objQueue = new Queue ();
		UniversalAnalytics.LogScreenView ("MiniGame Scene");
		UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Mini Game Started", 1);
		sortItemsLb.text = ""+ levelwiseScoreCount[Singleton<GameManager> .Instance.minigameLevelIndex];
		scoreLb.text = ""+ levelwiseScoreCount[Singleton<GameManager> .Instance.minigameLevelIndex];
		score = levelwiseScoreCount[Singleton<GameManager> .Instance.minigameLevelIndex]; 
		sortPopUp.SetActive (true);
		ShowRandomObject ();

	}

	void StartTimer()
	{
		// Decrements before display, so with clockTick 60 the first tick shows 59. The <= 0 test
		// also catches values pushed below zero by penalties, and the label is then set to 0.
		timeLb.text = ""+ -- clockTick;
		if(clockTick <= 0)
		{	
			CancelInvoke("StartTimer");
			timeLb.text = "" +0;
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.GameOver);
		
		}
	}

	void UpdateScore()
	{
		// At zero, both sort buttons and their backing colliders are disabled, the level's reward
		// key is saved as "True", and the timer is cancelled.
		scoreLb.text = ""+ -- score;
		if(score <= 0)
		{
			shoeBaseCol.collider.enabled = false;
			dressBaseCol.collider.enabled = false;
			
			shoeBase.collider.enabled = false;
			dressBase.collider.enabled = false;
			scoreLb.text = ""+ 0;
			PlayerPrefs.SetString(levelwiseMinigameToolsString[Singleton<GameManager>.Instance.minigameLevelIndex], "True");
			PlayerPrefs.Save();
			
			// For level indexes above 4, the saved MiniGameItemsIndex advances by one per win up
			// to 11. Example: index 10 becomes 11 and shows the gift popup, and the next win at 11
			// shows the score board instead.
			if(Singleton<GameManager>.Instance.minigameLevelIndex > 4)
			{
				int index = PlayerPrefs.GetInt("MiniGameItemsIndex");
				if(index < 11)
				{
					index = index + 1;
					PlayerPrefs.SetInt("MiniGameItemsIndex", index);
					PlayerPrefs.Save();

					congratulationPopUp.SetActive(true);
				}
				else
				{
					scoreBoard.SetActive(true);
				}
			}
			else
				congratulationPopUp.SetActive(true);
			CancelInvoke("StartTimer");
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Mini Game Completed", 1);
		}
	}

	void ShowRandomObject()
	{
		// Counts down from the level's entry to 11, so an entry of 25 spawns 15 clones named "25"
		// to "11". Entries of 10 or less spawn nothing.
		for (int i = sortingItemsCount[Singleton<GameManager> .Instance.minigameLevelIndex]; i > 10; i--) 
		{
			// Integer Random.Range excludes the upper bound, so only the first five objectItems
			// are ever picked.
			int randomIndex = Random.Range (0, 5);
			objectClone = Instantiate (objectItems[randomIndex], objectItems[randomIndex].transform.localPosition,Quaternion.identity) as GameObject;
			objectClone.transform.parent = objectGrid.transform;
			objectClone.transform.localScale = Vector3.one;
			objectClone.transform.localPosition = objectItems[randomIndex].transform.localPosition;
			objectClone.name = ""+ i;
			objectClone.SetActive (true);
			objQueue.Enqueue(objectClone);

		}
	
		objectGrid.GetComponent<UIGrid> ().Reposition ();

	}

	public void EnableCogratulationPopupCollider()
	{
		congratulationBoxBtn.collider.enabled = true;
	}

	public void RightColClicked()
	{
		if(objQueue.Count > 0)
		{
			// Both sort buttons stay disabled until EnableColliders runs after a wrong sort or
			// DestroyCloneObject runs after a right one, so a second click cannot act on the same
			// front item.
			dressBase.collider.enabled = false;
			shoeBase.collider.enabled = false;
			while ((GameObject)objQueue.Peek() == null)
				objQueue.Dequeue ();
			
			// A non-Dress item on the right costs three seconds, flashes the timer red, and
			// replays the item's own tween with y zeroed. The item stays at the front of the
			// queue.
			if (((GameObject)objQueue.Peek()).tag != "Dress") 
			{
				clockTick -= 3;
				timeLb.color = Color.red;
				timeLb.gameObject.GetComponent<TweenScale>().PlayForward();
				((GameObject)objQueue.Peek()).GetComponent<TweenPosition>().from.y = 0;
				((GameObject)objQueue.Peek()).GetComponent<TweenPosition>().to.y = 0;
				((GameObject)objQueue.Peek()).GetComponent<TweenPosition>().PlayForward();
				Invoke("EnableColliders",0.3f);
				Singleton<SoundManager>.Instance.PlayMinigameWrongAttemptSound();
				return;
			}
			
			// Reparenting to objParent takes the item out of the grid layout. A new tween then
			// moves it 120 units right and down over 0.15 seconds, and DestroyGameObject is
			// enabled on it.
			GameObject obj = objQueue.Dequeue()as GameObject;
			obj.transform.parent = objParent;
			TweenPosition tp = (TweenPosition)obj.AddComponent("TweenPosition");
			setTweenPositionValues(tp, obj.transform.localPosition, new Vector3(obj.transform.localPosition.x + 120, obj.transform.localPosition.y - 120, 0f), true, 0.15f);
			Singleton<SoundManager>.Instance.PlayPopUpSound();
			tp.PlayForward();
			obj.GetComponent<DestroyGameObject>().enabled = true;
			Invoke ("DestroyCloneObject", 0.15f);

		}
	}

	public void LeftColClicked()
	{
		if(objQueue.Count > 0)
		{
			dressBase.collider.enabled = false;
			shoeBase.collider.enabled = false;
			while ((GameObject)objQueue.Peek() == null)
				objQueue.Dequeue ();
			
			// Mirrors RightColClicked for Shoe items; correct ones move 120 units left and down
			// instead.
			if (((GameObject)objQueue.Peek()).tag != "Shoe") 
			{
				clockTick -= 3;
				timeLb.color = Color.red;
				Invoke("EnableColliders", 0.3f);
				timeLb.gameObject.GetComponent<TweenScale>().PlayForward();
				((GameObject)objQueue.Peek()).GetComponent<TweenPosition>().from.y = 0;
				((GameObject)objQueue.Peek()).GetComponent<TweenPosition>().to.y = 0;
				((GameObject)objQueue.Peek()).GetComponent<TweenPosition>().PlayForward();
				Singleton<SoundManager>.Instance.PlayMinigameWrongAttemptSound();
				return;
			}

			GameObject obj = objQueue.Dequeue () as GameObject;
			obj.transform.parent = objParent;
			TweenPosition tp = (TweenPosition)obj.AddComponent("TweenPosition");
			setTweenPositionValues(tp, obj.transform.localPosition, new Vector3(obj.transform.localPosition.x - 120, obj.transform.localPosition.y - 120, 0f), true, 0.15f);
			Singleton<SoundManager>.Instance.PlayPopUpSound();
			tp.PlayForward();
			Invoke ("DestroyCloneObject", 0.15f);
			obj.GetComponent<DestroyGameObject>().enabled = true;
		}
	}

	void EnableColliders()
	{
		timeLb.color = Color.white;
		dressBase.collider.enabled = true;
		shoeBase.collider.enabled = true;
	}

	void DestroyCloneObject()
	{
		timeLb.color = Color.white;
		dressBase.collider.enabled = true;
		shoeBase.collider.enabled = true;
		objectGrid.GetComponent<UIGrid> ().Reposition ();
	}
	public void setTweenPositionValues(TweenPosition positionTween, Vector3 from, Vector3 to, bool ignoreTimeScale, float duration) 
	{
		positionTween.from = from;
		positionTween.to = to;
		positionTween.ignoreTimeScale = ignoreTimeScale;
		positionTween.duration = duration;
		// Left disabled so the tween does not start until PlayForward is called.
		positionTween.enabled = false;
	}

	public void CongratulationPopUpClicked(GameObject box)
	{
		starParticle.particleEmitter.emit = true;
		box.GetComponent<UISprite> ().spriteName = "gift_box_open";
		box.GetComponent<UISprite> ().MakePixelPerfect ();
		minigameGiftsObjects [Singleton<GameManager> .Instance.minigameLevelIndex].SetActive (true);
		// The closing scale tween waits three seconds so the opened gift stays visible. The stars
		// stop at one second and the menu pops at four.
		congratulationPopUp.GetComponent<TweenScale> ().delay = 3;
		congratulationPopUp.GetComponent<TweenScale> ().PlayReverse ();
		Invoke ("HideStarParticle", 1);
		Invoke ("HideCongratulationsPopUp", 4);
	}

	void HideStarParticle()
	{
		starParticle.particleEmitter.emit = false;
	}

	void HideCongratulationsPopUp()
	{
		objQueue = null;
		Singleton<MenuManager>.Instance.PopMenu();
	}

	void ShowSortingItems()
	{
		// The first tick comes one second after the sort popup closes, then one each second until
		// StartTimer cancels it.
		InvokeRepeating ("StartTimer", 1, 1);
	}

	public void ScoreBoardOkBtnClicked()
	{
		scoreBoard.GetComponent<TweenScale>().PlayReverse();
		Invoke ("NavigateToMap", 1);
	}

	public void NavigateToMap()
	{
		objQueue = null;
		Singleton<MenuManager>.Instance.PopMenu();
	}
	public void SortPopUpOkBtnClicked()
	{
		sortPopUp.GetComponent<TweenScale> ().PlayReverse ();
		Invoke ("ShowSortingItems", 1);
	}
	
	public void PauseButtonClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		Singleton<GameManager>.Instance.PauseGame ();
		
		pauseBtn.SetActive (false);
		pauseBg.SetActive (true);
		resumeBtn.SetActive (true);
		
	}
	
	public void ResumeButtonClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		Singleton<GameManager>.Instance.UnPauseGame ();
		
		pauseBg.SetActive (false);
		pauseBtn.SetActive (true);
		resumeBtn.SetActive (false);
	}
}
