/*
 * Opens GameInfo.facebookOpenPage through Application.OpenURL whenever the Button on this same
 * GameObject is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UIButtonURLFacebookPage : MonoBehaviour
{
    private void Awake()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() => OpenURL());
    }

    private void OpenURL()
    {
        Application.OpenURL(GameInfo.facebookOpenPage);
    }
}
