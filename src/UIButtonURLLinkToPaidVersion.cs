/*
 * Opens GameInfo.LinkToPaid through Application.OpenURL whenever the Button that RequireComponent
 * puts on this GameObject is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UIButtonURLLinkToPaidVersion : MonoBehaviour
{
    private void Awake()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() => OpenURL());
    }

    private void OpenURL()
    {
        Application.OpenURL(GameInfo.LinkToPaid);
    }
}
