/*
 * Wraps one PlayerPrefs key in a typed Value property, with one subclass per stored type. The
 * string, float and int getters write a default of empty or zero when the key is missing, so
 * reading also creates the key. The bool variant stores presence only: true writes the key and
 * false deletes it.
 */
using UnityEngine;
using System;

#region String

public class StringParameter : PlayerPrefsParameter<string> {

	public StringParameter (string key) {
		this.key = key;
	}

	public override string Value {
		get {
			if (!PlayerPrefs.HasKey(key))
				Value = string.Empty;
			return PlayerPrefs.GetString (key);
		}
		set {
			PlayerPrefs.SetString (key, value);
		}
	}
}
#endregion

#region Float
public class FloatParameter : PlayerPrefsParameter<float> {

	public FloatParameter (string key) {
		this.key = key;
	}

	public override float Value {
		get {
			if (!PlayerPrefs.HasKey(key))
				Value = 0;
			return PlayerPrefs.GetFloat(key);
		}
		set {
			PlayerPrefs.SetFloat (key, value);
		}
	}
}
#endregion

#region Int
public class IntParameter : PlayerPrefsParameter<int> {

	public IntParameter (string key) {
		this.key = key;
	}

	public override int Value {
		get {
			if (!PlayerPrefs.HasKey(key))
				Value = 0;
			return PlayerPrefs.GetInt (key);
		}
		set {
			PlayerPrefs.SetInt (key, value);
		}
	}
}
#endregion

#region Bool (Int with 0 and 1)

public class BoolParameter : PlayerPrefsParameter<bool> {

	public BoolParameter (string key) {
		this.key = key;
	}

	public override bool Value {
		get {
			return PlayerPrefs.HasKey(key);
		}
		set {
			// Only HasKey is read back, so the integer written here never matters.
			if(value)
				PlayerPrefs.SetInt (key, 0);
			else 
				PlayerPrefs.DeleteKey(key);
		}
	}
}
#endregion

/// <summary>
/// Holds the key, which each subclass sets in its constructor before Value is used.
/// </summary>
public abstract class PlayerPrefsParameter<T>  {
	protected string key;
	public virtual T Value {
		get;
		set;
	}
}
