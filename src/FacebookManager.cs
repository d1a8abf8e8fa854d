/*
 * Turns the base class's Facebook events into two observable static values, User and State. Each
 * value raises its own event only when it actually changes. The static constructor wires the
 * handlers and starts init, and the handlers then move State through Login, NotLogin, User and
 * Logout.
 */
using UnityEngine;
using Facebook.MiniJSON;

public class FacebookManager : FacebookManagerBase {
	
	#region user
	private static FBUser __user = null;
	public static event System.Action<FBUser> FBUserAction;

	public static FBUser User {
		get {
			return __user;
		}
		private set {
			if (__user == value)
				return;
			
			__user = value;
			if(User != null)
				User.DebugFBUser();
			
			if(FBUserAction != null) {
				FBUserAction(value);
			}
		}
	}
	#endregion

	#region state
	static FBState __state;
	public static event System.Action<FBState> FBStateAction;

	public static FBState State {
		get {
			return __state;
		}
		private set {
			if(__state == value)
				return;

			__state = value;
			Response.Log("State " + value);
			if(FBStateAction != null) {
				FBStateAction(value);
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Runs once, before the first use of any static member, so the handlers are subscribed before
	/// CallFBInit can complete.
	/// </summary>
	static FacebookManager() {
		FBInitAction += FBInitHandler;
		FBLoginAction += FBLoginHandler;
		if(FB.IsInitialized)
			FBLoginHandler();
		FBLogoutAction += FBLogoutHandler;
		FBUserInfoAction += FBUserInfoHandler;
		// Passes the cached User only once there is one; else the user info request brings it.
		if(FB.IsLoggedIn && User != null)
			FBUserInfoHandler(User);
		CallFBInit();
	}

	/// <summary>
	/// Calling it only forces the static constructor to run.
	/// </summary>
	public static void Init() {
	}

	public static void Login() {	
		CallFBLogin();
	}
	
	public static void Logout() {
		CallFBLogout();
	}
	
	private static void FBInitHandler() {               
        if (FB.IsLoggedIn)
			CallFBGetUserInfo();
		
		State = FB.IsLoggedIn ? FBState.Login : FBState.NotLogin;
	}
	
	private static void FBLoginHandler() {
		if (FB.IsLoggedIn) {
			CallFBGetUserInfo();
		}
		
		// A failed login leaves State unchanged.
		if(FB.IsLoggedIn)
			State = FBState.Login;
	}
	
	private static void FBLogoutHandler() {
		User = null;
		State = FBState.Logout;
	}
	
	private static void FBUserInfoHandler(FBUser user) {
		User = user;
		State = FBState.User;
	}
}
