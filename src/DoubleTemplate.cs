/*
 * Serializable key and value pair, set in the Inspector and read-only from code.
 */
using System;
using UnityEngine;

[Serializable]
public class DoubleTemplate<T1,T2>{
	
	[SerializeField]
	private T1 _key;
	
	[SerializeField]
	private T2 _value;
	
	public T1 Key{
		get{
			return _key;
		}
	}
	public T2 Value{
		get{
			return _value;
		}
	}
	
}
