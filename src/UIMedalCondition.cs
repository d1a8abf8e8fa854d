/*
 * Lists the medal conditions of the current level's day mode each time the panel is enabled. All
 * three condition rows are hidden first. Then each row whose type appears among the conditions is
 * shown with its value.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMedalCondition : MonoBehaviour
{
	[SerializeField]
	GameObject conditionTime;
	[SerializeField]
	GameObject conditionJump;
	[SerializeField]
	GameObject conditionStar;

	[SerializeField]
	Text textTime;
	[SerializeField]
	Text textJump;
	[SerializeField]
	Text textStar;
	string stringTime = "Time {0}";
	string stringJump = "Jump {0}";
	string stringStar = "Star {0}";

	void OnEnable()
	{
		UpdateUI(GameController.CurrLevelInfo);
	}

	void OnDisable()
	{
	}

	private void UpdateUI(LevelInfo info)
	{
		if (conditionJump != null)
		{
			conditionJump.SetActive(false);
		}
		if (conditionTime != null)
		{
			conditionTime.SetActive(false);
		}
		if (conditionStar != null)
		{
			conditionStar.SetActive(false);
		}

		if (info != null)
		{
			// Each condition value is put into its format string, so a jump condition of 5 reads
			// "Jump 5". If a type appears more than once, the text from the last one remains.
			foreach (var c in info.DayMode.Conditions)
			{
				switch (c.Type)
				{
				case ConditionType.jump:
					conditionJump.SetActive(true);
					textJump.text = string.Format(stringJump, c.Value);
					break;
				case ConditionType.time:
					conditionTime.SetActive(true);
					textTime.text = string.Format(stringTime, c.Value);
					break;
				case ConditionType.star:
					conditionStar.SetActive(true);
					textStar.text = string.Format(stringStar, c.Value);
					break;
				}
			}
		}
	}
}
