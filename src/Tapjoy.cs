/// <summary>
/// Declares banner ad sizes with their pixel dimensions as descriptions, the kinds of ad view, and
/// callbacks for an event send succeeding or failing.
/// </summary>
public enum TapjoyDisplayAdSize
{
	[System.ComponentModel.Description("320x50")] SIZE_320X50,
	[System.ComponentModel.Description("640x100")] SIZE_640X100,
	[System.ComponentModel.Description("768x90")] SIZE_768X90,
}

public enum TapjoyViewType
{
	OFFERWALL,
	FULL_SCREEN_AD,
	DAILY_REWARD_AD,
	VIDEO_AD
}

public interface ITapjoyEvent{
	void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
	void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
}
