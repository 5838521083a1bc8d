/*
 * Drives the start-ship selection popup: Awake exposes it through the static instance, each enable
 * refreshes the localized description, Init forwards to every ship item, and Close plays a click
 * and then hides the popup by name.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopupSelectStartShipControl : MonoBehaviour {
    public List<SelectStartShipItem> listShipItems;

    public static PopupSelectStartShipControl instance;
    public Text tDes;

    // Use this for initialization
    void Awake () {
         instance = this;
	}

    void OnEnable()
    {
        tDes.text = LanguageManager.GetText(LanguageKey.msg_start_with_spaceship);
    }

    public void Init()
    {
        for (int i = 0; i < listShipItems.Count; i ++)
        {
            listShipItems[i].Init();
        }
    }

    public void Close()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        PopupManager.instance.HidePopup(PopupName.POPUP_SELECT_START_SHIP);
    }	
}
