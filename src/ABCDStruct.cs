/*
 * Holds four unsigned 32-bit fields together as one internal value type.
 */
using UnityEngine;

internal struct ABCDStruct
{
    public uint A, B, C, D;
}
