/*
 * Serializable wrapper around one Inspector-set value that code can only read.
 */
using System;
using UnityEngine;

[Serializable]
public class SingleTemplate<T> {
	
	[SerializeField]
	private T _value;
	
	public T Value{
		get{
			return _value;
		}
	}
	
}
