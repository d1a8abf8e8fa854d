/*
 * Opens the address held in the serialized PlatformString when the Button on this same GameObject
 * is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UIButtonURL : MonoBehaviour
{
    [SerializeField]
    private PlatformString _urlString;

    private void Awake()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() => OpenURL());
    }

    private void OpenURL()
    {
        Application.OpenURL(_urlString.Value);
    }
}
