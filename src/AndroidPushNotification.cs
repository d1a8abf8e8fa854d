using System;
using UnityEngine;

public class AndroidPushNotification : MonoBehaviour {	
	[SerializeField]
	int pushNextDayTime = 18;	
	Response responce = new Response("<color=blue>AndroidPushNotification.</blue>");
	public AndroidPushNotification() {
	}
	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus) {
			StartPushes();
			return;			
		}

		StopPushes();
	}

	void OnApplicationQuit() {
		StartPushes();			
	}

	public void StartPushes() {
		#if UNITY_ANDROID
		if(SA_Singleton<AndroidNotificationManager>.instance == null) {
			responce.Log("StartPush() error : no android notification manager");
			return;
		}
		StopPushes();
		
		System.DateTime pushDate = DateTime.Now.AddDays(1);
		pushDate = new DateTime(pushDate.Year, pushDate.Month, pushDate.Day, pushNextDayTime, 0, 0, pushDate.Kind);

		NewPush(Names.PushBodyEveryDay[UnityEngine.Random.Range(0, Names.PushBodyEveryDay.Length)], pushDate);
		#else
		responce.Log("StartPush() error : platform isn't Android"); 		
		#endif
	}

	public void StopPushes() {
		#if UNITY_ANDROID
		if(SA_Singleton<AndroidNotificationManager>.instance == null) {
			responce.Log("StopPush() error : no android notification manager");
			return;
		}
		SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications();
		#else
		responce.Log("StopPush() error : platform isn't Android"); 		
		#endif
	}

	static void NewPush(string alertBody, System.DateTime fireDate) {
		int callbackID = SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(alertBody, "message", (int)(fireDate - DateTime.Now).TotalSeconds);
	}
}
