/*
 * Receives the pointer messages that OnMouseEvents sends by name through SendMessage, and forwards
 * each one to a protected virtual hook that subclasses override.
 */
using UnityEngine;
using Sytatro;

public class SpriteBase : XBehaviour
{
	

	private void OnPointerDown()
	{
		OnDown ();
	}

	private void OnPointerUp()
	{
		OnUp ();
	}

	private void OnPointerDrag()
	{
		OnDrag ();
	}


	private void OnPointerUpAsButton()
	{
		OnUpAsButton ();
	}

	protected virtual void OnDown(){}
	protected virtual void OnUp(){}
	protected virtual void OnDrag(){}
	protected virtual void OnUpAsButton(){}
}
