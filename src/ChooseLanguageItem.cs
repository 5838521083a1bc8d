/*
 * Marks one entry in a language list; Select applies its language to LanguageManager and
 * GameManager, shows its flag in settings, then closes the chooser.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseLanguageItem: MonoBehaviour {
    public Image flagIcon;
    public Text tName;
    public LanguageType language;

    public void Select()
    {
        LanguageManager.currentLanguage = language;
        GameManager.currentLanguage = language;
        PopupSettingControl.instance.SetLanguage(language, this.flagIcon.sprite);
        PopupManager.instance.HidePopup (PopupName.POPUP_CHOOSE_LANGUAGE);
    }
}
