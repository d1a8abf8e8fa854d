using UnityEngine;

/// <summary>
/// Same numbers as GP_RTM_PackageType, but the two enums do not convert implicitly.
/// </summary>
public enum GP_RTM_MessageType {
	Reliable = 0,
	Unreliable = 1
}

public enum GP_RTM_PackageType {
	RELIABLE = 0,
	UNRELIABLE = 1
}

/// <summary>
/// REAL_TIME is 0 and so the default invitation type.
/// </summary>
public enum GP_InvitationType {
	INVITATION_TYPE_REAL_TIME = 0,
	INVITATION_TYPE_TURN_BASED = 1
}

/// <summary>
/// ROOM_VARIANT_DEFAULT is -1, below every room status; zero is INVITING.
/// </summary>
public enum GP_RTM_RoomStatus {
	ROOM_VARIANT_DEFAULT = -1,
	ROOM_STATUS_INVITING = 0,
	ROOM_STATUS_AUTO_MATCHING = 1,
	ROOM_STATUS_CONNECTING = 2,
	ROOM_STATUS_ACTIVE = 3
}

/// <summary>
/// Zero is STATUS_NOT_INVITED_YET, the default for an unset participant.
/// </summary>
public enum GP_RTM_ParticipantStatus {
	STATUS_NOT_INVITED_YET = 0,
	STATUS_INVITED = 1,
	STATUS_JOINED = 2,
	STATUS_DECLINED = 3,
	STATUS_LEFT = 4,
	STATUS_FINISHED = 5,
	STATUS_UNRESPONSIVE = 6
}

public enum GP_AppStateStatusCodes
{
	// Success
	STATUS_OK = 0,
	// Temporary internal error (retry may succeed).
	STATUS_INTERNAL_ERROR = 1,
	// Indication that client needs to re-connect to the {@link GoogleApiClient}.
	STATUS_CLIENT_RECONNECT_REQUIRED = 2,
	// Stale data was returned.
	STATUS_NETWORK_ERROR_STALE_DATA = 3,
	// No data was available and the network is inaccessible.
	STATUS_NETWORK_ERROR_NO_DATA = 4,
	// A transient network error happened, the operation will try to replay when the network
	// becomes available.
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
	// The requested operation failed, but will replay once the service is online again.
	STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,
	// Developer error was detected.
	STATUS_DEVELOPER_ERROR = 7,
	// App State internal constants
	STATUS_INTERRUPTED = 14,
	STATUS_TIMEOUT = 15,
	STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
	STATUS_WRITE_SIZE_EXCEEDED = 2001,
	STATUS_STATE_KEY_NOT_FOUND = 2002,
	STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003
}
