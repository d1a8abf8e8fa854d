/*
 * Base for components that react to a Button click: subclasses override ButtonAction, which is
 * hooked up on enable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


[RequireComponent(typeof(Button))]
public class UIButton : MonoBehaviour
{
    protected Button button { get; private set; }

    protected virtual void Awake()
    {
        button = gameObject.GetComponent<Button>();
    }

    protected virtual void OnEnable()
    {
        button.onClick.AddListener(ButtonAction);
    }

    protected virtual void OnDisable()
    {
        // Removes every runtime listener on the button, not only ButtonAction.
        button.onClick.RemoveAllListeners();
    }

    protected virtual void ButtonAction()
    {
        
    }
}
