/*
 * Serializable save record holding one daily quest's id, target, progress and claimed flag.
 */
using UnityEngine;
[System.Serializable]
public class DailyQuestSaveModule {
	public IDDailyQuest id;
	public int valueNeed;
	public int value;
	public bool isCompleted;
}
