/*
 * Exposes a public method, such as for a button event, that calls FacebookManagerBase.CallFBInit.
 */
using UnityEngine;

public class UITest : MonoBehaviour
{
	public void FacebookInit()
	{
		FacebookManagerBase.CallFBInit();
	}
}
