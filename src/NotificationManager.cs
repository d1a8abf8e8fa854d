/*
 * Shows native rate and message dialogs, and keeps in isNotNeedRateApp whether the rating prompt
 * should stop appearing. ShowRatePopUp opens a chain of two-button dialogs whose answers lead to
 * the rate link or the email link, and the chain sets the flag along the way. RatePopUp uses the
 * plugin's own rate feature and sets the flag from its result.
 */
using UnityEngine;
using System;

[Serializable]
public class NotificationManager {
	static Responce Responce = new Responce("<color=magenta>NotificationManager</color>.", true);

	public static BoolParameter isNotNeedRateApp = new BoolParameter("isNeeedRateApp");
	
	public static void ShowRatePopUp() {
		if(!isNotNeedRateApp.Value)
			ShowDialogPopUp(Names.RateFirst, Names.RateNo, Names.RateYes);
	}	

	public static void ShowDialogPopUp(string[] texts, string[] noTexts, string[] yesTexts) {
		// A yes to the first dialog shows the RateYes dialog, whose yes sets the flag and opens
		// the rate link. A no sets the flag at once and shows the RateNo dialog, whose yes opens
		// the email link.
		if(!isNotNeedRateApp.Value)
			Dialog(Names.RateFirst, () => Dialog(Names.RateYes, 
			                                     () => {isNotNeedRateApp.Value = true; Application.OpenURL(GameInfo.linkToOpenRateApp);}, 
			                                     () => { }), 
			       () => { isNotNeedRateApp.Value = true; Dialog(Names.RateNo, () => Application.OpenURL(GameInfo.linkToOpenEmail), () => { }); });
	}


	public static void RatePopUp(string title, string message, string yes, string later, string no) {
		MobileNativeRateUs rateFeature = new MobileNativeRateUs (title, message, yes, later, no);

		rateFeature.SetAppleId(GameInfo.appleId);
		rateFeature.SetAndroidAppUrl(GameInfo.apdroidAppUrl);

		rateFeature.OnComplete += OnRatePopUpClose;
		rateFeature.Start ();
	}

	public static void Dialog(string title, string message) {
		MobileNativeDialog dialog = new MobileNativeDialog(title, message);
		dialog.OnComplete += OnDialogClose;
	}

	/// <summary>
	/// texts must hold exactly four entries: title, message, yes and no. Any other length shows
	/// nothing.
	/// </summary>
	public static void Dialog(string[] texts, Action OnCompleteActionYes, Action OnCompleteActionNo) {
		if(texts.Length == 4)
			Dialog(texts[0], texts[1], texts[2], texts[3], OnCompleteActionYes, OnCompleteActionNo);
	}

	public static void Dialog(string title, string message, string yes, string no, Action OnCompleteActionYes, Action OnCompleteActionNo) {
		MobileNativeDialog dialog = new MobileNativeDialog(title, message, yes, no);
		// Results other than YES and NO call neither action.
		dialog.OnComplete += (MNDialogResult result) => {
			switch (result) {
			case MNDialogResult.YES:
				OnCompleteActionYes();
				break;
			case MNDialogResult.NO:
				OnCompleteActionNo();
				break;			
			}
		};
	}

	public static void Message(string title, string message) {
		MobileNativeMessage addMssg = new MobileNativeMessage(title, message);
		addMssg.OnComplete += OnMessageClose; 
	}

	static void OnMessageClose() {
		Responce.Log(string.Format("OnMessageClose()"));		
	}


	static void OnRatePopUpClose(MNDialogResult result) {		
		Responce.Log("OnRatePopUpClose " + result);		
		// RATED and DECLINED stop future prompts; REMIND allows them again.
		switch(result){
			case MNDialogResult.RATED:
			case MNDialogResult.DECLINED:
				isNotNeedRateApp.Value = true;
				break;
			case MNDialogResult.REMIND:
				isNotNeedRateApp.Value = false;
				break;
		}
	}

	static void OnDialogClose(MNDialogResult result)
	{
		switch(result){
		case MNDialogResult.YES:
			break;
		case MNDialogResult.NO:	break;
		}
		Responce.Log(string.Format("OnDialogClose({0})", result));
	}
}
[Serializable]
public class PushBase {
}
/// <summary>
/// Serialized so that its hour, 18 by default, can be edited in the inspector.
/// </summary>
[Serializable]
public class PushNextDay : PushBase {
	[SerializeField]
	int hour = 18;
}
