/*
 * Serializable record, filled in the editor, that pairs a ConditionType with its display sprite
 * and name; the properties expose the serialized fields so other code can only read them.
 */
using System;

using UnityEngine;

[Serializable]
public class ConditionDescription {

    [SerializeField]
    ConditionType _type;

    [SerializeField]
    Sprite _sprite;

    [SerializeField]
    string _name;

   public ConditionType Type
    {
        get
        {
            return _type;
        }
    }

   public Sprite Sprite
   {
       get
       {
           return _sprite;
       }
   }

   public string Name
   {
       get
       {
           return _name;
       }
   }
}
