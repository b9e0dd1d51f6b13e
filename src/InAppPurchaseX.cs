/*
 * Wraps Unibiller in-app billing behind a single persistent component. On startup it initialises
 * the biller, subscribes to its events and restores earlier transactions once the biller reports
 * ready. Public unlock methods start a purchase for a fixed product ID. When a purchase completes,
 * the handler logs an analytics event, calls SaveData on the matching GameManager item lists and
 * writes flags to PlayerPrefs. In testing mode the store is bypassed and the purchase is completed
 * at once.
 */
using UnityEngine;

public class InAppPurchaseX : MonoBehaviour {

	/// <summary>
	/// These product IDs are sent to Unibiller and matched in OnPurchaseComplete. The ad-free and
	/// levels IDs also serve as PlayerPrefs keys for the unlocked flags.
	/// </summary>
	public const string SKU_PURCHASE_ALL = "com.prideto.fashionfiasco.all";
	public const string SKU_PURCHASE_LEVELS = "com.prideto.fashionfiasco.levels";
	public const string SKU_PURCHASE_WADROBE = "com.prideto.fashionfiasco.wadrobe";
	public const string SKU_PURCHASE_ADSFREE = "com.prideto.fashionfiasco.adsfree";
	/// <summary>
	/// When set, PurchaseItemForId calls OnPurchaseComplete directly instead of opening a real
	/// store purchase.
	/// </summary>
	public bool isTesting;
	private static InAppPurchaseX _instance;

	/// <summary>
	/// Looks up the scene object on first access and keeps it alive across scene loads, so callers
	/// can reach the component before its Awake has run.
	/// </summary>
	public static InAppPurchaseX instance{ get{ if (_instance == null) {
					_instance = FindObjectOfType<InAppPurchaseX> ();
					DontDestroyOnLoad (_instance.gameObject);
				}
				return _instance;
			}
	}

	// Use this for initialization
	void Awake () {
		Debug.Log ("Awake Called");
		// The first instance becomes the singleton and persists. Any later copy destroys its whole
		// GameObject, so there is only one billing listener.
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (this);
		} else if (this != _instance) {
			Destroy (gameObject);
		}	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void Start(){
		Debug.Log ("Start Called");
		// Unity runs OnEnable before Start, so the event handlers are already attached when
		// Initialise can raise onBillerReady.
		if (!Unibiller.Initialised) {
			Unibiller.Initialise ();
		}
	}

	void OnEnable () {
		Debug.Log ("OnEnable Called");
		// Handlers are added only while the biller is not yet initialised, so disabling and
		// re-enabling the object later does not subscribe them twice.
		if (!Unibiller.Initialised) {
			Unibiller.onBillerReady += OnBillerReady;
			Unibiller.onTransactionsRestored += OnTransactionsRestored;
			Unibiller.onPurchaseComplete += OnPurchaseComplete;
			// A cancelled purchase is routed to the same handler as a failed purchase, so both are
			// only logged.
			Unibiller.onPurchaseCancelled += OnPurchaseFailed;
			Unibiller.onPurchaseFailed += OnPurchaseFailed;
			Unibiller.onPurchaseRefunded += OnPurchaseRefunded;
		}
	}
	
	void OnDisable () {
		Debug.Log ("OnDisable Called");
	}

	/// <summary>
	/// Both success states restore earlier transactions. A critical error only logs, and nothing is
	/// restored.
	/// </summary>
	private void OnBillerReady (UnibillState state) {
		switch (state) {
		case UnibillState.SUCCESS:
			Debug.Log ("Unibill Init SUCCESS");
			Unibiller.restoreTransactions();
			break;
		case UnibillState.SUCCESS_WITH_ERRORS:
			Debug.Log ("Unibill Init SUCCESS with ERRORS");
			Unibiller.restoreTransactions();
			break;
		case UnibillState.CRITICAL_ERROR:
			Debug.Log ("Unibill Init ERROR");
			break;
		default:
			break;
		}
	}
	
	void OnTransactionsRestored (bool isRestored) {
		if (isRestored == false) {
			Debug.Log ("Unibill OnTransactionsRestored FAILED");
		}else if (isRestored == true) {
			Debug.Log ("Unibill OnTransactionsRestored SUCCESS");
		}
	}

	/// <summary>
	/// Dispatches on the product ID. The "all" product does everything the levels, wardrobe and
	/// ad-free products do, and also unlocks the mini-game items. Unknown IDs fall through, but
	/// PlayerPrefs is still saved.
	/// </summary>
	void OnPurchaseComplete (PurchasableItem purchase) {
		Debug.Log ("Unibill OnPurchaseComplete : " + purchase.Id);
		switch (purchase.Id){
		case SKU_PURCHASE_ALL:
			//Call GA
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP , Constants.GA_ACTION_TYPE_INAPP_PURCHASE , "Everything Purchases" ,1);
			purchaseLevels ();
			purchaseWadrobe ();
			unlockMiniGameItems ();
			AdsManager.SetAdsFreeModeEnabled ();
			PlayerPrefs.SetString (SKU_PURCHASE_ADSFREE, "true");
			PlayerPrefs.SetString(SKU_PURCHASE_LEVELS,"True");
			break;
		case SKU_PURCHASE_WADROBE:
			//Call GA
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP , Constants.GA_ACTION_TYPE_INAPP_PURCHASE , "Wadrobe Purchases" ,1);
			purchaseWadrobe ();
			break;
		case SKU_PURCHASE_LEVELS:
			//Call GA
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP , Constants.GA_ACTION_TYPE_INAPP_PURCHASE , "Levels Purchases" ,1);
			purchaseLevels ();
			PlayerPrefs.SetString(SKU_PURCHASE_LEVELS,"True");
			break;
		case SKU_PURCHASE_ADSFREE:
			AdsManager.SetAdsFreeModeEnabled ();
			//Call GA
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP , Constants.GA_ACTION_TYPE_INAPP_PURCHASE , "Ads Free Purchases" ,1);
			PlayerPrefs.SetString (SKU_PURCHASE_ADSFREE, "true");
			break;
		default:
			break;
		}
		// This single Save also persists the PlayerPrefs values that purchaseLevels sets, since
		// that method does not save on its own.
		PlayerPrefs.Save ();
	}
	
	void OnPurchaseCancelled (PurchasableItem purchase) {
		Debug.Log ("Unibill OnPurchaseCancelled : " + purchase.Id);
	}

	void OnPurchaseFailed (PurchasableItem purchase) {
		Debug.Log ("Unibill OnPurchaseFailed : " + purchase.Id);
	}

	void OnPurchaseRefunded (PurchasableItem purchase) {
		Debug.Log ("Unibill OnPurchaseRefunded : " + purchase.Id);
	}

	/// <summary>
	/// The purchase only proceeds once a singleton exists. In real mode the result comes back later
	/// through the onPurchaseComplete or onPurchaseFailed event, not through a return value.
	/// </summary>
	private void PurchaseItemForId (string SKU_PURCHASE_ID) {

		if (_instance != null) {
			if (isTesting) {
				OnPurchaseComplete (Unibiller.GetPurchasableItemById(SKU_PURCHASE_ID));
			} else {
				Unibiller.initiatePurchase (Unibiller.GetPurchasableItemById(SKU_PURCHASE_ID), "");
			}
		}
	}

	public void unlockAllItems () {
		PurchaseItemForId (SKU_PURCHASE_ALL);
	}

	public void unlockLevels () {
		PurchaseItemForId (SKU_PURCHASE_LEVELS);
	}

	public void unlockWadrobe () {
		PurchaseItemForId (SKU_PURCHASE_WADROBE);
	}

	/// <summary>
	/// Asks the store to replay earlier purchases. Any results arrive through the handlers
	/// subscribed in OnEnable.
	/// </summary>
	public void RestorePurchases () {
		Unibiller.restoreTransactions();
	}

	public void OnAdsFreeCallback()
	{
		Debug.Log ("AdsFree Clicked");
		PurchaseItemForId (SKU_PURCHASE_ADSFREE);
	}

	void unlockMiniGameItems(){
		// Calls SaveData on every item in the five levels' mini-game lists, then on the
		// LockUnlockItems component of each tool object.
		foreach (LockUnlockItems item in GameManager.Instance.LevelOneMiniGameItem) {
			item.SaveData();
		}
		foreach (LockUnlockItems item in GameManager.Instance.LevelTwoMiniGameItem) {
			item.SaveData();
		}
		foreach (LockUnlockItems item in GameManager.Instance.LevelThreeMiniGameItem) {
			item.SaveData();
		}
		foreach (LockUnlockItems item in GameManager.Instance.LevelFourMiniGameItem) {
			item.SaveData();
		}
		foreach (LockUnlockItems item in GameManager.Instance.LevelFiveMiniGameItem) {
			item.SaveData();
		}
		//mini game items
		if ((GameManager.Instance.LevelOneMiniGameToolItem.Length > 0) && (GameManager.Instance.LevelOneMiniGameToolItem [0] != null)) {
			foreach (GameObject tool in GameManager.Instance.LevelOneMiniGameToolItem) {
				tool.GetComponent<LockUnlockItems>().SaveData();
			}
		}
		if ((GameManager.Instance.LevelTwoMiniGameToolItem.Length > 0) && (GameManager.Instance.LevelTwoMiniGameToolItem [0] != null)) {
			foreach (GameObject tool in GameManager.Instance.LevelTwoMiniGameToolItem) {
				tool.GetComponent<LockUnlockItems>().SaveData();
			}
		}
		if ((GameManager.Instance.LevelThreeMiniGameToolItem.Length > 0) && (GameManager.Instance.LevelThreeMiniGameToolItem [0] != null)) {
			foreach (GameObject tool in GameManager.Instance.LevelThreeMiniGameToolItem) {
				tool.GetComponent<LockUnlockItems>().SaveData();
			}
		}
		if ((GameManager.Instance.LevelFourMiniGameToolItem.Length > 0) && (GameManager.Instance.LevelFourMiniGameToolItem [0] != null)) {
			foreach (GameObject tool in GameManager.Instance.LevelFourMiniGameToolItem) {
				tool.GetComponent<LockUnlockItems>().SaveData();
			}
		}
		if ((GameManager.Instance.LevelFiveMiniGameToolItem.Length > 0) && (GameManager.Instance.LevelFiveMiniGameToolItem [0] != null)) {
			foreach (GameObject tool in GameManager.Instance.LevelFiveMiniGameToolItem) {
				tool.GetComponent<LockUnlockItems>().SaveData();
			}
		}
		// Stores the mini-game item index as 11 and saves immediately.
		PlayerPrefs.SetInt ("MiniGameItemsIndex", 11);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Calls SaveData on the dress and shoe lists and then on the matching GameObject arrays. It
	/// writes the same mini-game index value as unlockMiniGameItems.
	/// </summary>
	public void purchaseWadrobe(){
		foreach (LockUnlockItems item in GameManager.Instance.levelTwoDressesList) {
			item.SaveData();
		}
		foreach (LockUnlockItems item in GameManager.Instance.levelThreeDressesList) {
			item.SaveData();
		}
		foreach (LockUnlockItems item in GameManager.Instance.levelTwoShoesList) {
			item.SaveData();
		}
		foreach (LockUnlockItems item in GameManager.Instance.levelThreeShoesList) {
			item.SaveData();
		}
		foreach (LockUnlockItems item in GameManager.Instance.levelFourShoesList) {
			item.SaveData();
		}

		//wadrobe purchases
		if ((GameManager.Instance.levelTwoDresses.Length > 0) && (GameManager.Instance.levelTwoDresses [0] != null)) {
			foreach (GameObject cloth in GameManager.Instance.levelTwoDresses) {
				cloth.GetComponent<LockUnlockItems>().SaveData();
			}
		}
		if ((GameManager.Instance.levelThreeDresses.Length > 0) && (GameManager.Instance.levelThreeDresses [0] != null)) {
			foreach (GameObject cloth in GameManager.Instance.levelThreeDresses) {
				cloth.GetComponent<LockUnlockItems>().SaveData();
			}
		}

		if ((GameManager.Instance.levelTwoShoes.Length > 0) && (GameManager.Instance.levelTwoShoes [0] != null)) {
			foreach (GameObject cloth in GameManager.Instance.levelTwoShoes) {
				cloth.GetComponent<LockUnlockItems>().SaveData();
			}
		}
		if ((GameManager.Instance.levelThreeShoes.Length > 0) && (GameManager.Instance.levelThreeShoes [0] != null)) {
			foreach (GameObject cloth in GameManager.Instance.levelThreeShoes) {
				cloth.GetComponent<LockUnlockItems>().SaveData();
			}
		}
		if ((GameManager.Instance.levelFourShoes.Length > 0) && (GameManager.Instance.levelFourShoes [0] != null)) {
			foreach (GameObject cloth in GameManager.Instance.levelFourShoes) {
				cloth.GetComponent<LockUnlockItems>().SaveData();
			}
		}
		PlayerPrefs.SetInt ("MiniGameItemsIndex", 11);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Unlocks every level item and gives each level object's parent sprite a numbered icon. The
	/// numbering starts at 5, so the first object gets "level_5", the second "level_6", and so on.
	/// </summary>
	public void purchaseLevels(){
		int levelIconplaceholder = 5;
		foreach (LockUnlockItems item in GameManager.Instance.levelsList) {
			item.SaveData();
		}
		if ((GameManager.Instance.levels.Length > 0) && (GameManager.Instance.levels [0] != null)) {
			foreach (GameObject level in GameManager.Instance.levels) {
				level.GetComponent<LockUnlockItems>().SaveData();
				level.transform.parent.GetComponent<UISprite>().spriteName = "level_"+levelIconplaceholder;
				// Resizes the parent sprite to the native size of the newly assigned icon.
				level.transform.parent.GetComponent<UISprite>().MakePixelPerfect();
				levelIconplaceholder++;
			}
		}
	}
}
