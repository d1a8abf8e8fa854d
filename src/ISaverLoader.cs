/*
 * Declares generic save and load, each returning a bool; Load fills the caller's variable by
 * reference.
 */
using UnityEngine;

public interface ISaverLoader
{
    bool Save<T>(T source);
    bool Load<T>(ref T source);
}
