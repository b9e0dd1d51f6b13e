/*
 * Enumerates the top-level game states, from the main menu to the incentive screen.
 */
using UnityEngine;

public enum eGameStates
{
	NONE = 0,
	MAINMENU,
	GAMEPLAY,
	GAMEOVER,
	INCENTIVE
};
