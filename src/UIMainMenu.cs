/*
 * Main menu: play opens the pack menu, settings opens the settings screen, and the third button
 * calls GameCenter.ShowAchievmentUI. Show and Close activate and deactivate the object, which in
 * turn adds and removes the button listeners in OnEnable and OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenu : MonoBehaviour
{
	[SerializeField]
	Button playButton;
	[SerializeField]
	Button settingButton;
	[SerializeField]
	Button gameCenterbutton;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		if(playButton != null)
			playButton.onClick.AddListener(() => { UIController.CurrState = UIState.PackMenu; });
		if(settingButton != null)
			settingButton.onClick.AddListener(() => { UIController.CurrState = UIState.Settings; });
		if(gameCenterbutton != null)
			gameCenterbutton.onClick.AddListener(() => { GameCenter.ShowAchievmentUI(); });
	}

	void OnDisable()
	{
		if (playButton != null)
			playButton.onClick.RemoveAllListeners();
		if (settingButton != null)
			settingButton.onClick.RemoveAllListeners();
		if (gameCenterbutton != null)
			gameCenterbutton.onClick.RemoveAllListeners();
	}
}
