/*
 * Numbers the ways a dialog can end, from YES (0) to CLOSED (5).
 */
using UnityEngine;

public enum AndroidDialogResult {
	YES = 0,
	NO  = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
	CLOSED = 5	
}
