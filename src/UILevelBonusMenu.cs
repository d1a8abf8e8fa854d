/*
 * Builds a grid of level buttons for every pack listed in bonusPacks, one button per frame, with a
 * fill bar showing progress. Buttons are spread across gridRoots in blocks of levelCountForRoot.
 * All grids stay hidden until the last button is placed. Disabling the menu stops the build and
 * deletes the buttons, and the back button returns to the pack menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class UILevelBonusMenu : MonoBehaviour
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
	[SerializeField]
	int[] bonusPacks;

	void OnEnable()
	{
		if(backButton != null)
			backButton.onClick.AddListener(() => { UIController.CurrState = UIState.PackMenu; });

		StartCoroutine("UpdateCoroutine");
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

	void SetLoading(float value)
	{
		if (loadingImage != null)
		{
			loadingImage.fillAmount = Mathf.Clamp(value, 0f, 1f);
		}
	}

	IEnumerator UpdateCoroutine()
	{
        List<PackInfo> packs = new List<PackInfo>();
        int levelCount = 0;
        foreach (var b in bonusPacks)
        {
            packs.Add(PacksInfo.GetInfo(b));
            // For example, packs of 10 and 14 levels give a levelCount of 24, so after the 12th
            // button the fill is 0.5.
            levelCount += packs[packs.Count - 1].Levels.Count;
        }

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

        foreach (var packInfo in packs)
        {
            foreach (var level in packInfo.Levels)
            {
                // Integer division picks the grid. With 24 per root, level numbers 0 to 23 go to
                // gridRoots[0] and 24 to 47 go to gridRoots[1]. The number keeps counting across
                // packs, and the prefab is chosen by pack id.
                GameObject buf = UIHelp.Create(levelButtonPrefabs[packInfo.Id], gridRoots[levelNum / levelCountForRoot]);
                buf.GetComponent<UILevelButton>().Show(packInfo.Id, level , true);
                bufNum++;
                // Progress is the running total over the levels of all listed packs.
                SetLoading((float)bufNum / (float)levelCount);
                levelNum++;
                yield return null;
            }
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
