/*
 * String constants that label analytics events. The first group names event categories and the
 * second names actions within them. They are passed as the category and action arguments of
 * UniversalAnalytics.LogEvent. For example, a completed purchase is logged with the IAP category
 * and the "IAP Purchase" action.
 */
using UnityEngine;

/// <summary>
/// The fields are static but not readonly, so any code can reassign them at runtime, and every
/// later event would then carry the new text.
/// </summary>
public class Constants {
	
	// Type of Analytics 
	public static string GA_CATEGORY_TYPE_GAMEPLAY = "Game_Play";
	public static string GA_CATEGORY_TYPE_ENGAGEMENT = "Engagement";
	public static string GA_CATEGORY_TYPE_MONETIZATION = "Monetization";
	public static string GA_CATEGORY_TYPE_CROSSPROMO = "Cross Promo";
	public static string GA_CATEGORY_TYPE_NETWORKING = "Networking";
	public static string GA_CATEGORY_TYPE_INAPP = "IAP";
	public static string GA_CATEGORY_TYPE_LEVEL_PROG = "Level Progression";
	public static string GA_CATEGORY_TYPE_CPX = "CrossPromoX";
	
	// Network Actions
	public static string GA_ACTION_TYPE_INAPP_STORE = "IAP Store";
	public static string GA_ACTION_TYPE_INAPP_PURCHASE = "IAP Purchase";
	public static string GA_ACTION_TYPE_SHARE = "Share";
	public static string GA_ACTION_TYPE_AD_REQUESTED = "Ad Requested";
	public static string GA_ACTION_TYPE_AD_SHOWCALL = "Ad Show Call";
	public static string GA_ACTION_TYPE_AD_FAILED = "Ad Failed";
	public static string GA_ACTION_TYPE_AD_SERVED = "Ad Served";
	public static string GA_ACTION_TYPE_AD_CLICKED = "Ad Clicked";
	public static string GA_ACTION_TYPE_BUTTON = "Button Clicked";
	public static string GA_ACTION_TYPE_SELECTION = "Selection";
	public static string GA_ACTION_TYPE_LEVEL_STATES = "Level Stats";
}
