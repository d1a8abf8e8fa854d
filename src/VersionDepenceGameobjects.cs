using UnityEngine;

public class VersionDepenceGameobjects : MonoBehaviour {
	[SerializeField] GameObject androidFree,androidLite,androidPaid,iosFree,iosLite,iosPaid;
	[SerializeField] bool active = true;
	// Use this for initialization
	void Awake()
	{
		if(active==false)return;
		#if UNITY_ANDROID
		EnableThisDeleteOthers(androidPaid);
		#elif UNITY_IOS
			EnableThisDeleteOthers(iosPaid);
		#endif
	}


	void EnableThisDeleteOthers(GameObject obj)
	{
		if(androidFree!=null && androidFree!= obj)
			Destroy(androidFree);
		if(androidLite!=null && androidLite != obj)
			Destroy(androidLite);
		if(androidPaid!=null && androidPaid != obj)
			Destroy(androidPaid);
		if(iosFree != null&& iosFree!= obj)
			Destroy(iosFree);
		if( iosLite!=null && iosLite!= obj)
			Destroy(iosLite);
		if(iosPaid!= null && iosPaid!= obj)
			Destroy(iosPaid);
		obj.SetActive(true);
	}
}
