/*
 * Swaps the player collider's physics material and radius whenever the player reports a state
 * change. Inspector lists of state and value pairs are copied into dictionaries in Awake. A state
 * missing from a list falls back to the default material or height. The setters write to the
 * collider only when the value differs from the last one written.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class PlayerStateProperty : MonoBehaviour {


	#region Fields
	[SerializeField]
	private PlayerBase player;

	[SerializeField]
	private PhysicsMaterial2D defaultMaterial;
	[SerializeField]
	private float defaultHeight;

	[SerializeField]
	StatePropertyMaterial[] listMaterial;

	[SerializeField]
	StatePropertyFloat[] listHeight;

	[Serializable]
	class StatePropertyMaterial : DoubleTemplate<PlayerState, PhysicsMaterial2D>{}
	[Serializable]
	class StatePropertyFloat : DoubleTemplate<PlayerState, float> {}

	CircleCollider2D collider;
	PhysicsMaterial2D material;
	PhysicsMaterial2D Material{
		set{
			if(material == value) return;
			material = value;
			collider.sharedMaterial = value;
		}
	}
	float height;
	float Height{
		set{
			// The cached height starts at 0, so a first target of 0 leaves the collider radius as
			// it was set in the scene.
			if(height == value) return;
			height = value;
			collider.radius = value;
		}
	}

	Dictionary<PlayerState, PhysicsMaterial2D> dictMaterial = new Dictionary<PlayerState, PhysicsMaterial2D>();
	Dictionary<PlayerState, float> dictHeight = new Dictionary<PlayerState, float>();
	#endregion

	#region Unity Event Functions

	protected void Awake(){
		if(player == null)
			player = gameObject.GetComponent<PlayerBase>();
		if(player == null)
			Destroy(this);
		
		collider = player.GetComponent<CircleCollider2D>();
		if(collider == null)
			Destroy(this);


		dictMaterial.Clear();
		dictHeight.Clear();

		 // Dictionary.Add throws on a repeated state, so each state may appear at most once per
		 // list.
		 foreach (var item in listMaterial) {
			dictMaterial.Add(item.Key, item.Value);
		}
		 foreach (var item in listHeight) {
			dictHeight.Add(item.Key, item.Value);
		}

	}
	
	/// <summary>
	/// Uses the player's instance event rather than the static one, so only this player's changes
	/// apply.
	/// </summary>
	protected void OnEnable () {
		if(collider != null)
			player._StateAction += Handle_State;
	}

	protected void OnDisable () {
		if(collider != null)
			player._StateAction -= Handle_State;

	}

	#endregion

	#region Handlers
	protected void Handle_State (PlayerState prev, PlayerState curr) {
		Material = dictMaterial.ContainsKey(curr) ?  dictMaterial[curr] : defaultMaterial;
		Height = dictHeight.ContainsKey(curr) ?  dictHeight[curr] : defaultHeight;
	}
	#endregion
}
