/*
 * Builds the achievement list: Start adds one grid entry per block of six rows in
 * GameManager.AchievementDataList and gives each its block index. The static lookups find an
 * achievement's saved progress, or its current tier row, by matching its key name in the saved
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementControl : MonoBehaviour {
    
    public static AchievementControl instance ;

	public GameObject contentObj;
	public GridView gridView;
	public List<AchievementItem> listItem;
	GameObject o;

	// Use this for initialization
	void Awake(){
		instance = this;
	}

	void Start () {
		listItem = new List<AchievementItem> ();
		// Steps by six, so 18 rows give ids 0, 1 and 2, and a trailing block of fewer than six
		// rows still gets an item.
		for (int i = 0; i < GameManager.AchievementDataList.Count; i += 6) {
			AchievementItem item = gridView.AddContent ().GetComponent<AchievementItem> ();
			// Setting id runs Init at once, which reads save entry id, so the saved list must
			// follow the data blocks' order.
			item.id =  i / 6;
		}
	}

	private void ShowText(){
		for (int i = 0; i < listItem.Count; i++) {
			listItem [i].tAchievementName.transform.SetParent (o.transform);
		}
		for (int i = 0; i < listItem.Count; i++) {
			listItem [i].tAchievementName.gameObject.SetActive (true);
		}
	}

	public static AchievementSaveInfo GetAchievementSaveInfo(LanguageKey msg){
		for (int i = 0; i < GameManager.dataSave.listAchievement.Count; i++) {
			// Compares against the enum name as text; the first match wins, and null means no
			// saved entry has that key.
			if (GameManager.dataSave.listAchievement [i].msg == msg.ToString ()) {
				return GameManager.dataSave.listAchievement [i];
			}
		}
		return null;
	}

	public static AchievementModule GetAchievementModule(LanguageKey msg){
		for (int i = 0; i < GameManager.dataSave.listAchievement.Count; i++) {
			if (GameManager.dataSave.listAchievement [i].msg == msg.ToString ()) {
				// The tier row is i * 6 + levelRewarded, e.g. i = 2 with levelRewarded 3 gives row
				// 15. Once all six tiers are claimed (levelRewarded 6) it stays on the last tier, 5.
				return GameManager.AchievementDataList[i * 6 + System.Math.Min(GameManager.dataSave.listAchievement[i].levelRewarded, 5)];
			}
		}
		return null;
	}

}

[System.Serializable]
public class AchievementModule{
	public string title;
	public int rewardCount;
	public int condition;
}

[System.Serializable]
public class AchievementSaveInfo{
	public string msg;
	public int completedValue;
	public int levelRewarded;
}
