/*
 * Shows the rate pop-up every few enables, or removes itself when rating is flagged unneeded.
 */
using UnityEngine;

public class RateMyApp : MonoBehaviour {

	[SerializeField][Tooltip("Show rate every N time")]private int everyTime = 10;
	private IntParameter rateGameCount = new IntParameter("keyRateMyGameCount");
	
	void OnEnable ()
	{
		if (NotificationManager.isNotNeedRateApp.Value)
		{
			Debug.Log ("RateMyApp.Destroy()");
			Destroy (this);
			return;
		}

		// With everyTime 10, the eleventh enable after a reset shows it.
		if (rateGameCount.Value >= everyTime)
		{
			rateGameCount.Value = 0;
			NotificationManager.ShowRatePopUp();
		}
		else 
			rateGameCount.Value++;
	}

}
