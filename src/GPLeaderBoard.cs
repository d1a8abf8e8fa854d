/*
 * Defines leaderboard time spans and collection scopes, each numbered from zero.
 */
using UnityEngine;


public enum GPBoardTimeSpan
{ 
	TODAY = 0,
	WEEK = 1,
	ALL_TIME = 2
}

public enum GPCollectionType
{ 
	GLOBAL = 0,
	FRIENDS = 1 
	
}
