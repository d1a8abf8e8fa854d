/*
 * Shows the current pack's name and its star and medal totals, then fills grids with one button
 * per level of that pack, one button per frame, while a fill bar tracks progress. The grids are
 * hidden during the build and shown at the end. Disabling the menu stops the build and deletes the
 * buttons, and the back button returns to the pack menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class UILevelMenu : MonoBehaviour
{
	[SerializeField]
	Text _name;
	[SerializeField]
	RectTransform[] gridRoots;
	[SerializeField]
	int levelCountForRoot = 24;
	[SerializeField]
	GameObject[] levelButtonPrefabs;
	[SerializeField]
	Button backButton;
	[SerializeField]
	Text starCount;
	[SerializeField]
	Text medalCount;
	[SerializeField]
	Image loadingImage;
	[SerializeField]
	GameObject progressObj;

	void OnEnable()
	{
		if(backButton != null)
			backButton.onClick.AddListener(() => { UIController.CurrState = UIState.PackMenu; });

		// The header text is set at once from GameController, while the buttons arrive over the
		// following frames.
		UpdateUI(GameController.CurrPackInfo, GameController.CurrPackProgress);
		StartCoroutine("UpdateCoroutine", GameController.CurrPackInfo);
	}

	void OnDisable()
	{
		if(backButton != null)
			backButton.onClick.RemoveAllListeners();
		foreach (var gridRoot in gridRoots)
		{
			UIHelp.DeleteAllChild(gridRoot);
		}

		StopCoroutine("UpdateCoroutine");
	}

	void UpdateUI(PackInfo packInfo, PackProgress packProgress)
	{
		if (_name != null)
		{
			_name.text = packInfo.Name;
		}

		if (starCount != null)
		{
			// Shown as earned over total, for example "5 / 72".
			starCount.text = string.Format("{0} / {1}", packProgress.StarCount, packInfo.StarCount);
		}

		if (medalCount != null)
		{
			medalCount.text = string.Format("{0} / {1}", packProgress.MedalCount, packInfo.MedalCount);
		}
	}

	void SetLoading(float value)
	{
		if (loadingImage != null)
		{
			loadingImage.fillAmount = Mathf.Clamp(value, 0f, 1f);
		}
	}

	IEnumerator UpdateCoroutine(PackInfo packInfo)
	{
		yield return new WaitForEndOfFrame();
		if (progressObj != null)
		{
			progressObj.SetActive(true);
		}
		if (loadingImage != null)
		{
			loadingImage.gameObject.SetActive(true);
		}
		SetLoading(0f);

		foreach (var gridRoot in gridRoots)
		{
			UIHelp.DeleteAllChild(gridRoot);
		}

		int bufNum = 0;
		foreach (var gridRoot in gridRoots)
		{
			gridRoot.gameObject.SetActive(false);
		}
		int levelNum = 0;
		foreach (var level in packInfo.Levels)
		{
			// With 24 per root, level 30 lands in gridRoots[1], since 30 / 24 = 1. Each button's
			// prefab is chosen by pack id.
			GameObject buf = UIHelp.Create(levelButtonPrefabs[packInfo.Id], gridRoots[levelNum / levelCountForRoot]);
			buf.GetComponent<UILevelButton>().Show(packInfo.Id, level, true);
			bufNum++;
			// For example, a 48-level pack gives a fill of 0.25 after the 12th button.
			SetLoading((float)bufNum / (float)packInfo.Levels.Count);
			levelNum++;
			yield return null;
		}

		if (loadingImage != null)
		{
			loadingImage.gameObject.SetActive(false);
		}
		if (progressObj != null)
		{
			progressObj.SetActive(false);
		}
		foreach (var gridRoot in gridRoots)
		{
			gridRoot.gameObject.SetActive(true);
		}
	}
}
