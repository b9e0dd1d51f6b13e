using UnityEngine;

/// <summary>
/// Game state shared by the menus: the states MenuManager shows, the pause, and the saved lock data
/// of the items (the *List and *Item arrays) with the scene objects that show them.
/// </summary>
public class GameManager : Singleton<GameManager>
{
	public enum GameState
	{
		MainMenu,
		MapScene,
		Level1,
		Level2,
		Level3,
		Level4,
		Level5,
		Level6,
		Level7,
		Minigame,
		MinigamePopUp,
		Store,
		FeedbackPopUp,
		GameOver,
		CrownPuzzleWindow,
		CrownDirtWindow,
		CartGlassWindow,
		CartWheelWindow,
		ExitPopUp,
		PrivacyPolicyPopUp
	}

	public bool isPaused;
	public bool isMainMenu;
	// The map shows no ad on its first visit.
	public bool isGameFirstLoop = true;
	public bool isRandamize;
	public int minigameLevelIndex;

	public LockUnlockItems[] levelsList;
	public LockUnlockItems[] LevelOneMiniGameItem, LevelTwoMiniGameItem, LevelThreeMiniGameItem, LevelFourMiniGameItem, LevelFiveMiniGameItem;
	public LockUnlockItems[] levelTwoDressesList, levelThreeDressesList, levelTwoShoesList, levelThreeShoesList, levelFourShoesList;

	public GameObject[] levels;
	public GameObject[] LevelOneMiniGameToolItem, LevelTwoMiniGameToolItem, LevelThreeMiniGameToolItem, LevelFourMiniGameToolItem, LevelFiveMiniGameToolItem;
	public GameObject[] levelTwoDresses, levelThreeDresses, levelTwoShoes, levelThreeShoes, levelFourShoes;

	public void PauseGame ()
	{
		isPaused = true;
		Time.timeScale = 0;
	}

	public void UnPauseGame ()
	{
		isPaused = false;
		Time.timeScale = 1;
	}
}
