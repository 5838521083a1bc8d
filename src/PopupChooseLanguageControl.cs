/*
 * Language chooser popup that sets its localized title whenever shown and closes itself with a
 * click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupChooseLanguageControl : MonoBehaviour {
    public Text tTitle;

    void OnEnable()
    {
        tTitle.text = LanguageManager.GetText(LanguageKey.setting_language);
    }

    public void Close()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        PopupManager.instance.HidePopup(PopupName.POPUP_CHOOSE_LANGUAGE);
    }
}
