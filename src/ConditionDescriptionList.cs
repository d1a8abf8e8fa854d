/*
 * Looks up a ConditionDescription by ConditionType through a singleton. Start indexes the
 * inspector-filled array into a dictionary, and the static Get passes the request to the current
 * instance's lookup. Get returns null when there is no instance or no entry for the type.
 */
using Sytatro;

using System.Collections.Generic;
using UnityEngine;

public class ConditionDescriptionList : Singleton<ConditionDescriptionList>
{

     [Header("Contains list of all condition descriptions")]
     [Header("Singleton")]
     [Header("No dependences ")]
     [SerializeField]
     ConditionDescription[] list = new ConditionDescription[0];

     Dictionary<ConditionType, ConditionDescription> dict= new Dictionary<ConditionType, ConditionDescription>();

     void Start()
     {
         // The dictionary is rebuilt only in Start, so Get finds nothing until Start has run. Two
         // entries with the same Type make Dictionary.Add throw.
         dict = new Dictionary<ConditionType, ConditionDescription>();
         foreach(var d in list)
         {
             dict.Add(d.Type, d);
         }
     }

    ConditionDescription GetDescription(ConditionType type)
    {
        if (dict.ContainsKey(type))
        {
            return dict[type];
        }
        return null;
    }

    public static ConditionDescription Get(ConditionType type)
    {
        return Instance != null ? Instance.GetDescription(type) : null;
    }
}
