/*
 * Logs each pointer event from the static OnMouseEvents hooks, and each down, drag, up and
 * up-as-button callback from SpriteBase after the base handling runs.
 */
using UnityEngine;

public class TestOnMouseEvents : SpriteBase{
	private void OnEnable()
	{
		OnMouseEvents.OnPointerDown += PointerDown;
		OnMouseEvents.OnPointerDrag += PointerDrag;
		OnMouseEvents.OnPointerUp += PointerUp;
	}
	/// <summary>
	/// Unsubscribing here stops the static events from calling a disabled or destroyed instance.
	/// </summary>
	private void OnDisable()
	{
		OnMouseEvents.OnPointerDown -= PointerDown;
		OnMouseEvents.OnPointerDrag -= PointerDrag;
		OnMouseEvents.OnPointerUp -= PointerUp;
	}
	
	private void PointerDown()
	{
		Debug.Log("PointerDown");
	}
	private void PointerUp()
	{
		Debug.Log("PointerUp");
	}
	private void PointerDrag()
	{
		Debug.Log("PointerDrag");
	}
	
	
	protected override void OnDown(){
		base.OnDown();
		Debug.Log("OnDown");
	}
	protected override void OnDrag(){
		base.OnDrag();
		Debug.Log("OnDrag");
	}
	protected override void OnUp(){
		base.OnUp();
		Debug.Log("OnUp");
	}
	protected override void OnUpAsButton(){
		base.OnUpAsButton();
		Debug.Log("OnUpAsButton");
	}
}
