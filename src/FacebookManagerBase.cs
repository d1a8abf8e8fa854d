/*
 * Wraps the Facebook SDK calls for init, login, logout and the /me profile request, and logs each
 * result. Outcomes are reported through protected static events that a subclass subscribes to.
 * Each callback raises its event only when some handler is attached.
 */
using UnityEngine;
using Facebook.MiniJSON;
using System;

public class FacebookManagerBase {		
	public static Responce Response = new Responce("<b><color=blue>FACEBOOK</color></b>.", true);
	/// <summary>
	/// Passed unchanged to FB.Login as the permission list.
	/// </summary>
	static string permission = "public_profile,user_friends, user_about_me, user_birthday";

	protected static event Action<FBUser> FBUserInfoAction;
	protected static event Action FBInitAction;
	protected static event Action FBLoginAction;
	protected static event Action FBLogoutAction;

	/// <summary>
	/// Checks Error first, then Text, then Texture, so an error wins even when a body is present.
	/// </summary>
	protected static string ResponseString(FBResult result) {
		if (!string.IsNullOrEmpty(result.Error)) {
			return "Error Response";
		} else if (!string.IsNullOrEmpty(result.Text)) {
			return "Success Response:" + result.Text;
		} else if (result.Texture != null) {
			return "Success Response: texture\n";
		} else {
            return "Empty Response\n";
		}
	}
	
	static void GetUserInfo(FBResult result) {
		Response.Log(string.Format("GetUserInfo( {0} )", ResponseString(result)));
		if (!string.IsNullOrEmpty(result.Error)) {
			Response.LogError("GetUserInfo()" + result.Error);
			return;
		}
		
		// A response with an error delivers no user, even with a non-empty body.
		if (!string.IsNullOrEmpty(result.Text)) {								
			FBUser currentUser = new FBUser(result);
			if(FBUserInfoAction != null)
				FBUserInfoAction(currentUser);
		}
	}	
	
	protected static void CallFBGetUserInfo() {
		/*me frends  need to add permissions user_friends!*/
        FB.API("/me?fields=birthday,age_range,gender,friends,name,first_name",
			Facebook.HttpMethod.GET, GetUserInfo);
	}
	
	public static void CallFBInit() {        
		Response.Log("CallFBInit()");
        FB.Init(OnInitComplete, OnHideUnity, null);
    }
	
	/// <summary>
	/// The init event is raised after init completes, whether or not the user is already logged in.
	/// </summary>
	private static void OnInitComplete() {
		Response.Log(string.Format("OnInitComplete {0}, logged in {1}", FB.IsInitialized, FB.IsLoggedIn));
		
		if(FBInitAction != null)
			FBInitAction();
	}
	
	private static void OnHideUnity(bool isGameShown) {
	}
	
	protected static void CallFBLogin() {        
		Response.Log("CallFBLogin()");
		FB.Login(permission, LoginCallback);
    }
	
	/// <summary>
	/// The login event is raised whether or not the call failed; the handlers check FB.IsLoggedIn
	/// themselves.
	/// </summary>
	private static void LoginCallback(FBResult result) {
		
		Response.Log(string.Format("LoginCallback( {0} )", ResponseString(result)));
		
		if (!string.IsNullOrEmpty(result.Error)) {
			Debug.LogError("LoginCallback()" + result.Error);
		}


		if(FBLoginAction != null)
			FBLoginAction();
	}	
	
	/// <summary>
	/// The logout event fires right after FB.Logout returns, without waiting for any SDK callback.
	/// </summary>
	protected static void CallFBLogout() {		
		Response.Log("CallFBLogout()");
        FB.Logout();
        
		if(FBLogoutAction != null)
			FBLogoutAction();
	}	
	
}
