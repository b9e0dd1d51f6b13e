/*
 * Enumerations that name ad networks, their monetization or cross-promotion role, ad formats and
 * banner positions.
 */
using UnityEngine;

public enum eAdsNetwork
{
	NONE = 0,
	ADMOB,
	CHARTBOOST,
	HEYZAP
};

public enum eAdsNetworkType
{
	MONETIZATION = 0,
	CROSSPROMO
};

public enum eAdsType
{
	BANNER = 0,
	INTERSTITIAL,
	VIDEO
};

public enum eBannerAdPosition
{
	TOP = 0,
	BOTTOM
}
