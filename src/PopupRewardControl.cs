/*
 * Lists up to as many reward icons as the popup has slots. Each opening clears the slots, and each
 * AddItem fills the next slot and shifts the row left.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PopupRewardControl : MonoBehaviour {
    public static PopupRewardControl instance;
    public Text tTitle;
    public List<Image> listRewardIcon;
	public List<Text> listRewardText;
	public RectTransform rewardItemsGroup;
    public Text tButtonOk;

	public int itemCount;

    void Awake()
    {
        instance = this;
    }

	void OnEnable()
	{
        tTitle.text=LanguageManager.GetText(LanguageKey.title_reward);
        tButtonOk.text=LanguageManager.GetText(LanguageKey.title_ok);
		itemCount = 0;
		for (int i = 0; i < listRewardIcon.Count; i++) {
			listRewardIcon [i].gameObject.SetActive(false);
		}
	}

	public void AddItem(Sprite spr,int value)
	{
		// Calls beyond the slot count are ignored; listRewardText must have at least as many
		// entries as listRewardIcon.
		if (itemCount < listRewardIcon.Count) {
			listRewardIcon [itemCount].sprite = spr;
			listRewardIcon [itemCount].SetNativeSize ();
			// Scales the icon to 72 wide, keeping its aspect: a 144x96 native sprite gives ratio
			// 1.5 and size 72x48.
			float ratio = listRewardIcon [itemCount].rectTransform.sizeDelta.x / listRewardIcon [itemCount].rectTransform.sizeDelta.y;
			listRewardIcon [itemCount].rectTransform.sizeDelta = new Vector2(72f, 72f/ratio);

			listRewardText [itemCount].text = value <= 0 ? string.Empty : value.ToString ();
			listRewardIcon [itemCount].gameObject.SetActive (true);

			// The offset is taken before the increment: one item gives x 0, two give -55, three
			// give -110.
			rewardItemsGroup.anchoredPosition = new Vector2 (-55 * itemCount, rewardItemsGroup.anchoredPosition.y);
			itemCount++;
		}
	}

	public void Close()
	{
		PopupManager.instance.HidePopup (PopupName.POPUP_REWARDED);
	}
}
