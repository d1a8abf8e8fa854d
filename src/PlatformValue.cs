using UnityEngine;

[System.Serializable]
public class PlatformValue<T>
{
	[SerializeField]private T valueEditor=default(T);
	[SerializeField]private T valueIOS=default(T);
	[SerializeField]private T valueAndroid=default(T);
	[SerializeField]private T valueWP=default(T);
	
	public T Value{
		get{
#if UNITY_EDITOR
			return valueEditor;
#elif UNITY_IPHONE
			return valueIOS;
#elif UNITY_ANDROID
			return valueAndroid;
#elif UNITY_WP8
			return valueWP;
#else
			return default(T);
#endif
		}
	}
}
