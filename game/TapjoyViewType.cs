using UnityEngine;

// Type of view to pass back through Tapjoy callbacks.
public enum TapjoyViewType {
	/// <summary>
	/// Declaration order sets the underlying integer values, 0 through 3.
	/// </summary>
	OFFERWALL, FULL_SCREEN_AD, DAILY_REWARD_AD, VIDEO_AD
}
