using UnityEngine;


/// <summary>
/// Static facade over one GoogleAnalyticsV3. Static calls need this component's Awake to have run,
/// since that assigns googleAnalytics.
/// </summary>
public class UniversalAnalytics : MonoBehaviour {
	
	//Reference to GAPrefab
	public GoogleAnalyticsV3 GAPrefab;
	
	public static GoogleAnalyticsV3 googleAnalytics;

	void Awake(){
		googleAnalytics = GAPrefab;
	}
	
	void Destroy () {
    }
    	
	// Logs a screen view.
	//@param screenName the name of the screen to record views for
	public static void LogScreenView(string screenName){
		googleAnalytics.LogScreen(screenName);
	}
	
	//This method logs an event hit with no screen view.
	//:param category:Distinguishes events by regrouping various events with similar names in an easy to use grouping.
	//:param action:Distinguishes events by specifying what type of event occurred.
	//:param label:Distinguishes events by specifying the nature of the event.
	//:param value:A numerical value attached to the event.
	public static void LogEvent(string category,string action, string label, int value = 0){
		// The value defaults to 0; purchase events pass 1 each.
		googleAnalytics.LogEvent(category, action, label, value);
	}
}
