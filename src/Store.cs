/*
 * Backs the in-app store popup. Each purchase button logs a click, hands the request to
 * InAppPurchaseX and closes the store at once. Closing logs an exit, plays the reverse scale tween
 * and pops the store a second later.
 */
using UnityEngine;

public class Store : BaseMenu
{
	public GameObject basePopUp;

	public void BuyAllItemsCallback()
	{
		UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_INAPP, "IAP Clicked", "Unlock Everything Clicks", 1);
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		InAppPurchaseX.instance.unlockAllItems();
		StoreCrossButtonClicked ();

	}

	public void BuyLevelsCallback()
	{
		UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_INAPP, "IAP Clicked", "Unlock Levels Clicks", 1);
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		InAppPurchaseX.instance.unlockLevels();
		StoreCrossButtonClicked ();
	}

	public void BuyWardrobeCallback()
	{
		UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_INAPP, "IAP Clicked", "Unlock Wadrobe Clicks", 1);
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		InAppPurchaseX.instance.unlockWadrobe();
		StoreCrossButtonClicked ();
	}

	public void RestoreItemsCallback()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		InAppPurchaseX.instance.RestorePurchases();
		StoreCrossButtonClicked ();
	}

	public void AdsFreeItemsCallback()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		InAppPurchaseX.instance.OnAdsFreeCallback();
		StoreCrossButtonClicked ();
	}

	public void StoreCrossButtonClicked()
	{
		// Purchase callbacks also reach this method, so every purchase attempt logs an exit event
		// and plays a second click sound.
		UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_INAPP, "IAP Exits", "IAP Store Exits ", 1);
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		basePopUp.GetComponent<TweenScale>().PlayReverse ();
		Invoke ("HideStorePopup", 1);
	}
	
	void HideStorePopup()
	{
		Singleton<MenuManager>.Instance.PopMenu ();
		// If the screen under the store is level five, six or seven and the levels flag is not
		// "True", that level screen is popped too. Once levels are bought, the player stays on it.
		if (Singleton<MenuManager>.Instance.NavigationStackPeek()== GameManager.GameState.Level5|| Singleton<MenuManager>.Instance.NavigationStackPeek()== GameManager.GameState.Level6 || Singleton<MenuManager>.Instance.NavigationStackPeek()== GameManager.GameState.Level7)
		{
			if(PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels")!="True")
			{
				Singleton<MenuManager>.Instance.PopMenu ();
			}
		}
		
	}

}
