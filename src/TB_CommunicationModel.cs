using UnityEngine;


/// <summary>
///  Match statuses
/// </summary>
public enum GP_TBM_MatchStatus {
	/// <summary>
	/// Zero is AUTO_MATCHING, so an unset status reads as auto-matching.
	/// </summary>
	MATCH_STATUS_AUTO_MATCHING = 0,
	MATCH_STATUS_ACTIVE = 1,
	MATCH_STATUS_COMPLETE = 2,
	MATCH_STATUS_EXPIRED = 3,
	MATCH_STATUS_CANCELED = 4
}


/// <summary>
///  Possible statuses of turn for a given participant.
/// </summary>
public enum GP_TBM_MatchTurnStatus {
	/// <summary>
	/// An unset turn status reads as INVITED (0).
	/// </summary>
	MATCH_TURN_STATUS_INVITED = 0,
	MATCH_TURN_STATUS_MY_TURN = 1,
	MATCH_TURN_STATUS_THEIR_TURN = 2,
	MATCH_TURN_STATUS_COMPLETE = 3
}



/// <summary>
/// Possible match sort orders.
/// </summary>
public enum GP_TBM_MatchesSortOrder {
	SORT_ORDER_MOST_RECENT_FIRST = 0,
	SORT_ORDER_SOCIAL_AGGREGATION = 1
}
