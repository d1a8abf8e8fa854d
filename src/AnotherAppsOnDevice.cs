/*
 * Reports every package as present, whatever name it is given.
 */
using UnityEngine;

public class AnotherAppsOnDevice
{
    public static bool checkPackageAppIsPresent(string package)
    {
        return true;
    }
}
