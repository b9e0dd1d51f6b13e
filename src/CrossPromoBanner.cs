/*
 * Drives a collapsible cross-promotion banner. One handler flips which of two arrow objects is
 * shown. The other maps a numeric icon id to a store package id, logs the click and opens that
 * app's store page.
 */
using UnityEngine;

public class CrossPromoBanner : MonoBehaviour
{
	public GameObject upArrow;
	public GameObject downArrow;

	public const string crossPromoId1 = "com.prideto.little.tailor";
	public const string crossPromoId2 = "com.prideto.princess.tailor";
	public const string crossPromoId3 = "com.prideto.princess.hair.salon";
	public const string crossPromoId4 = "com.prideto.little.princess.tailor";
	public const string crossPromoId5 = "com.prideto.mommy.beauty.salon";
	public const string crossPromoId6 = "com.prideto.newborn.pony";
	public const string crossPromoId7 = "com.prideto.fashionmania";
	public const string crossPromoId8 = "com.prideto.naildoctor";

	public void OnBannerToggleButtonClicked()
	{
		// The up arrow's current visibility is the only toggle state, so exactly one arrow is
		// active after each click, whatever the starting state.
		if(upArrow.activeInHierarchy)
		{
			upArrow.SetActive(false);
			downArrow.SetActive(true);
		}
		else
		{
			upArrow.SetActive(true);
			downArrow.SetActive(false);
		}
	}

	public void OnCrossPromoIconClicked(string id)
	{
		// The id arrives as text such as "3". int.Parse throws on non-numeric text, and numbers
		// outside 1 to 8 fall to the default case and do nothing.
		int iconNumber = int.Parse(id);

		switch(iconNumber)
		{
		case 1:
			UniversalAnalytics.LogEvent("CrossPromo", "Click", crossPromoId1, 1);
			Application.OpenURL("market://details?id=" + crossPromoId1);
			break;
		case 2:
			UniversalAnalytics.LogEvent("CrossPromo", "Click", crossPromoId2, 1);
			Application.OpenURL("market://details?id=" + crossPromoId2);
			break;
		case 3:
			UniversalAnalytics.LogEvent("CrossPromo", "Click", crossPromoId3, 1);
			Application.OpenURL("market://details?id=" + crossPromoId3);
			break;
		case 4:
			UniversalAnalytics.LogEvent("CrossPromo", "Click", crossPromoId4, 1);
			Application.OpenURL("market://details?id=" + crossPromoId4);
			break;
		case 5:
			UniversalAnalytics.LogEvent("CrossPromo", "Click", crossPromoId5, 1);
			Application.OpenURL("market://details?id=" + crossPromoId5);
			break;
		case 6:
			UniversalAnalytics.LogEvent("CrossPromo", "Click", crossPromoId6, 1);
			Application.OpenURL("market://details?id=" + crossPromoId6);
			break;
		case 7:
			UniversalAnalytics.LogEvent("CrossPromo", "Click", crossPromoId7, 1);
			Application.OpenURL("market://details?id=" + crossPromoId7);
			break;
		case 8:
			UniversalAnalytics.LogEvent("CrossPromo", "Click", crossPromoId8, 1);
			Application.OpenURL("market://details?id=" + crossPromoId8);
			break;

		default:
			break;
		}
	}
}
