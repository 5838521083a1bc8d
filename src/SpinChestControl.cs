/*
 * Sets the localized spin and chest labels each time the object is enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SpinChestControl : MonoBehaviour
{
    public Text tSpin;
    public Text tChest;

    private void OnEnable()
    {
        tSpin.text = LanguageManager.GetText(LanguageKey.btn_spin);
        tChest.text = LanguageManager.GetText(LanguageKey.title_chest);
    }
}
