/*
 * Gives analytics back ends the device identifier and ids zero-padded to two digits, so 7 becomes
 * "07" and 12 stays "12".
 */
using UnityEngine;

public class MyBaseAnalytics {
    protected static string deviceId { get { return SystemInfo.deviceUniqueIdentifier; } }
    protected static string _convertId(int id) { return id < 10 ? "0" + id : id.ToString(); }

}
