/*
 * Static helpers for UI code: clearing a transform's children, instantiating a prefab under a
 * parent, and copying int, float and bool values between variables and input fields or toggles.
 * Every helper skips a null control. The Get overloads also leave the target unchanged when the
 * text does not parse.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIHelp
{
    public static void DeleteAllChild(GameObject value)
    {
        DeleteAllChild(value.transform);
    }

    public static void DeleteAllChild(RectTransform value)
    {
        DeleteAllChild(value.transform);
    }

    public static void DeleteAllChild(Transform value)
    {
        // Children are gathered first and destroyed afterwards, so the transform's children are
        // not walked while objects are being removed. Destroy takes effect at the end of the
        // frame, so the children still exist until then.
        List<GameObject> buf = new List<GameObject>();
        foreach (Transform child in value.transform)
        {
            buf.Add(child.gameObject);
        }
        for (int i = 0; i < buf.Count; i++)
        {
            GameObject.Destroy(buf[i]);
        }
    }

    public static GameObject Create(GameObject prefab, Transform parent)
    {
        GameObject buf = (GameObject)GameObject.Instantiate(prefab);
        // Passing false keeps the instance's local position, rotation and scale relative to the
        // new parent, rather than preserving its world placement.
        buf.transform.SetParent(parent, false);
        return buf;
    }

    #region SetGet

    public static void Get(InputField field, ref int value)
    {
        if (field != null)
        {
            int intValue;
            if (int.TryParse(field.text, out intValue))
            {
                value = intValue;
            }
        }
    }

    public static void Get(InputField field, ref float value)
    {
        if (field != null)
        {
            float floatValue;
            if (float.TryParse(field.text, out floatValue))
            {
                value = floatValue;
            }
        }
    }

    public static void Get(Toggle toggle, ref bool value)
    {
        if (toggle != null)
        {
            value = toggle.isOn;
        }
    }

    public static void Set(InputField field, int value)
    {
        if (field != null)
        {
            field.text = value.ToString();
        }
    }

    public static void Set(InputField field, float value)
    {
        if (field != null)
        {
            field.text = value.ToString();
        }
    }

    public static void Set(Toggle toggle, bool value)
    {
        if (toggle != null)
        {
            toggle.isOn = value;
        }
    }

    #endregion
}
