/*
 * Holds fixed app settings as static properties: the app type constant, store and feedback links,
 * and name strings for the progress data and analytics id.
 */
using UnityEngine;

public class GameInfo
{

    public const AppTypeEnum CURR_APP_TYPE = AppTypeEnum.Paid;

    public static string appleId
    {
        get { return string.Empty; }
    }

    public static string apdroidAppUrl
    {
        get { return "market://details?id=com.example.JumpyJumbo"; }
    }

    public static string linkToOpenRateApp
    {
        get { return "market://details?id=com.example.IncredibleBlueRocketLite"; }
    }

    public static string linkToOpenEmail
    {
        get
        {
            // The subject is already percent-encoded, with spaces as %20, and the body is left
            // empty, so the string can be opened directly as a mailto link.
            return "mailto:info@studio.example" +
                "?subject=" + @"Incredible%20Blue%20Rocket%20feedback" +
                "&body=";
        }
    }

    public static string facebookOpenPage
	{
	      get
	      {
	        return "fb://profile/YOUR_FACEBOOK_PAGE_ID" ;
	      }
	}
	
	public static string ProgressPath
	{
		get {return "packProgress";}
	}

    public static string LinkToPaid
    {
        get
        {
            return "market://details?id=75836387047";
        }
    }
	
	public static string UnityAnalyticsId
	{
		get{return "YOUR_UNITY_ANALYTICS_ID";}
	}
	
}
