/*
 * Shows the Facebook user's first name and routes Click. In the User or Login state a click opens
 * the game's Facebook page; otherwise it starts FacebookManager.Login. The state and the user
 * arrive through FacebookManager events while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFacebook : MonoBehaviour
{
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Button fbButton;

    [SerializeField]
    private FBState fbState;

    private void OnEnable()
    {
        FacebookManager.FBStateAction += FBStateHandler;
        FacebookManager.FBUserAction += FBUserHandler;

        // Both handlers are called once with the current values, since events raised while the
        // component was disabled were missed.
        FBStateHandler(FacebookManager.State);
        FBUserHandler(FacebookManager.User);
    }

    private void OnDisable()
    {
        FacebookManager.FBStateAction -= FBStateHandler;
        FacebookManager.FBUserAction -= FBUserHandler;
    }

    private void FBStateHandler(FBState state)
    {
        fbState = state;
    }

    private void FBUserHandler(FBUser user)
    {
        if (nameText != null)
        {
            // A null user clears the name.
            nameText.text = user != null ? user.FirstName : string.Empty;
        }
    }

    public void Click()
    {
        if (fbState == FBState.User || fbState == FBState.Login)
        {
            GoToFacebook();
        }
        else
        {
            SignIn();
        }
    }

    private void SignIn()
    {
        FacebookManager.Login();
    }

    private void GoToFacebook()
    {
        Application.OpenURL(GameInfo.facebookOpenPage);
    }
}
