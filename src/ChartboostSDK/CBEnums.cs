namespace ChartboostSDK
{
	/// <summary>
	/// Ignore is 0, so the default leaves the status bar untouched.
	/// </summary>
	public enum CBStatusBarBehavior
	{
		// Will not touch the status bar at all
		Ignore = 0,
		
		// The status bar will be hidden if the device has capacitive buttons (iOS 7)
		RespectButtons,
		
		// The status bar will be hidden full stop
		Respect,
	}

	/// <summary>
	/// Values are explicit and start at 1, so no member equals the default 0; keep the numbers
	/// fixed when adding members.
	/// </summary>
	public enum CBLevelType
	{
	    // The highest level reached by the player, such as in a story mode.
		HIGHEST_LEVEL_REACHED = 1,
	    
	    // The highest current area reached by the player, such as a dungeon level.  Defined as an area within the current level reached by the player that may or may not be the highest level reached.
		CURRENT_AREA = 2,
	    
	    // Player character level, relative to an experience scale.
		CHARACTER_LEVEL = 3,
	    
	    // Some sequential level, such as the third race around the track. Defined as a generic level number that is measured in sequence.
		OTHER_SEQUENTIAL = 4,
	    
	    // A non-sequential level defined by the game.
		OTHER_NONSEQUENTIAL = 5
	}
	
	/// <summary>
	/// UriInvalid is 0, so an unset field reads as that error.
	/// </summary>
	public enum CBClickError
	{
		// The URI is not a valid URI. 
		UriInvalid = 0,
		
		// The URI is a valid URI, but we do not know how to handle it. 
		UriUnrecognized,
		
		// Appears only in web view loaded content. If the web view is loaded remote content (not via cache), then the user will see an "Are you old enough?" confirmation dialog. Tapping "no" will result in this error. No redirect or completion handler is called when this error occurs. 
		AgeGateFailure,
		
		// some internal error
		Internal
	}
}
