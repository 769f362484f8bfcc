/// <summary>
/// Holds shared string labels for analytics events. Category names come first, then action names
/// grouped by store purchase, sharing, advertisement lifecycle and button presses. The fields are
/// public static but neither const nor readonly, so any code can reassign one at run time, and
/// every later reader sees the new value.
/// </summary>
public class Constants {

	public static string GA_CATEGORY_TYPE_GAMEPLAY = "Game_Play";
	public static string GA_CATEGORY_TYPE_ENGAGEMENT = "Engagement";
	public static string GA_CATEGORY_TYPE_MONETIZATION = "Monetization";
	public static string GA_CATEGORY_TYPE_CROSSPROMO = "Cross Promotion";
	public static string GA_CATEGORY_TYPE_NETWORKING = "Networking";
	public static string GA_CATEGORY_TYPE_IAP = "IAP";
	public static string GA_CATEGORY_TYPE_CPX = "CrossPromoX";

    // GA -> IAP Store
	public static string GA_ACTION_TYPE_IAP_STORE = "Store";
    public static string GA_ACTION_TYPE_IAP_PURCHASE = "Purchase Dialog";
    public static string GA_ACTION_TYPE_IAP_SUCCESS = "Purchase Successful";

    //GA -> Share
    public static string GA_ACTION_TYPE_SHARE = "Share";
    //GA -> Advertisements
	public static string GA_ACTION_TYPE_AD_REQUESTED = "Ad Requested";
	public static string GA_ACTION_TYPE_AD_SHOWCALL = "Ad Show Call";
	public static string GA_ACTION_TYPE_AD_FAILED = "Ad Failed";
	public static string GA_ACTION_TYPE_AD_SERVED = "Ad Served";
	public static string GA_ACTION_TYPE_AD_CLICKED = "Ad Clicked";
    
	//GA -> Buttons
	public static string GA_ACTION_TYPE_BUTTON = "Button";

}
