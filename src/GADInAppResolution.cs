/*
 * Codes in-app results: 0 success, 1 failure, 2 invalid product, 3 cancelled.
 */
using Facebook.MiniJSON;
using UnityEngine;

public enum GADInAppResolution
{
	RESOLUTION_SUCCESS = 0,
	RESOLUTION_FAILURE = 1,
	RESOLUTION_INVALID_PRODUCT = 2,
	RESOLUTION_CANCELLED = 3	
}
