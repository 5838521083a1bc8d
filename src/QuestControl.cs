/*
 * Sets the quest popup's two tab labels to localized text each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestControl : MonoBehaviour {
	public Text tTabDailyQuest;
	public Text tTabAchievement;
	void InitText()
	{
		tTabDailyQuest.text = LanguageManager.GetText (LanguageKey.title_daily_quests);
		tTabAchievement.text = LanguageManager.GetText (LanguageKey.title_achievement);
	}

	void OnEnable()
	{
		InitText ();
	}
}
