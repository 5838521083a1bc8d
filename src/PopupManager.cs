/*
 * Shows and hides the popups registered in listPopup, each pairing a PopupName with its root
 * object and the board that slides in. ShowPopup activates a popup, sets its background alpha,
 * drops the board into place with a tween, blocks the back button until the tween ends and appends
 * the name to listPopupsShowing. HidePopup deactivates it, removes the name, restores
 * Time.timeScale once no registered popup is active and can re-show the Menu window.
 * listPopupsShowing works as a stack: GetShowingPopup returns its last entry and
 * CloseAllShowingPopup hides from the newest down. Some popups hide the Menu window while they are
 * open.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class PopupManager : MonoBehaviour
{
    public static PopupManager instance;

    public List<PopupStruct> listPopup;
    /// <summary>
    /// Names in opening order, newest last; rebuilt empty in Start.
    /// </summary>
    public List<PopupName> listPopupsShowing;

    /// <summary>
    /// Shared by ShowPopup as the result it returns; HidePopup uses its own local instead.
    /// </summary>
    private GameObject popupObj;

    public LayerMask popupMask;

    /// <summary>
    /// Scratch slot reused by each GetPopupObject call.
    /// </summary>
    private PopupStruct _popupStruct;

    private Color col = new Color(1.0f, 1.0f, 1.0f, 0.7f);
    private Color transparent = new Color(1.0f, 1.0f, 1.0f, 0f);

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

        listPopupsShowing = new List<PopupName>();

        for (int i = 0; i < listPopup.Count; i++)
        {
        }
    }

    public GameObject ShowPopup(PopupName _popup, float backgroundAlpha = 0.7f, float delayTime = 0f)
    {
        popupObj = GetPopupObject(_popup);
        if (popupObj != null)
        {
            // A popup that is already active is returned as is, with no new tween and no duplicate
            // entry in listPopupsShowing.
            if (!popupObj.activeInHierarchy)
            {
                // Set back to true by the board tween's OnComplete, so the back button stays
                // blocked during the slide.
                GameManager.canClickBackButton = false;
                popupObj.SetActive(true);

                if (_popup == PopupName.POPUP_OTHER || _popup == PopupName.POPUP_SPIN_CHEST || _popup == PopupName.POPUP_SHOP || _popup == PopupName.POPUP_QUEST)
                {
                    WindowManager.GetWindowObject("Menu").gameObject.SetActive(false);
                }
                // Opening the daily reward first hides POPUP_OTHER if it is active, so the two are
                // never open together.
                if (_popup == PopupName.POPUP_DAILY_REWARD)
                {
                    GameObject temp = instance.GetPopupObject(PopupName.POPUP_OTHER);
                    if (temp.activeInHierarchy)
                    {
                        HidePopup(PopupName.POPUP_OTHER);
                    }

                    WindowManager.GetWindowObject("Menu").gameObject.SetActive(false);
                }

                Image popupImage = popupObj.GetComponent<Image>();
                // Keeps the image's own RGB and replaces only the alpha, 0.7 unless the caller
                // passes another.
                popupImage.color = new Color(popupImage.color.r, popupImage.color.g, popupImage.color.b, backgroundAlpha);

                GameObject popupBoard = GetPopupBoard(_popup);

                Vector3 popupBoardFinalPos = popupBoard.transform.position;

                popupBoardFinalPos = new Vector3(popupBoardFinalPos.x, popupBoard.transform.position.y, 0);

                // The board starts 15 units above the camera's y with its x and z kept, then
                // slides back to its saved y over 1 s; SetUpdate(true) lets the tween run while
                // Time.timeScale is 0.
                popupBoard.transform.position = new Vector3(popupBoardFinalPos.x, Camera.main.transform.position.y + 15f, popupBoard.transform.position.z);
                popupBoard.transform.DOMoveY(popupBoardFinalPos.y, 1f).SetUpdate(true).SetEase(Ease.OutQuint).SetDelay(delayTime).OnComplete(() => { GameManager.canClickBackButton = true; });


                listPopupsShowing.Add(_popup);
            }

        }
        return popupObj;
    }

    /// <summary>
    /// Checks every registered popup's object, not just the names in listPopupsShowing.
    /// </summary>
    private bool HaveOtherPopupShow()
    {
        foreach (PopupStruct _popup in listPopup)
        {
            if (_popup.popupObj.activeInHierarchy)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns null when nothing is showing.
    /// </summary>
    public PopupStruct GetShowingPopup()
    {
        if (listPopupsShowing.Count > 0)
        {
            return GetPopupStruct(listPopupsShowing[listPopupsShowing.Count - 1]);
        }
        return null;
    }

    private PopupStruct GetPopupStruct(PopupName _name)
    {
        for (int i = 0; i < listPopup.Count; i++)
        {
            if (listPopup[i].popup == _name)
            {
                return listPopup[i];
            }
        }
        return null;
    }

    public void HidePopup(PopupName _popup)
    {
        GameObject popupObj = GetPopupObject(_popup);
        if (popupObj != null)
        {
            popupObj.gameObject.SetActive(false);
            // Time.timeScale returns to 1 only once no registered popup is still active.
            if (!HaveOtherPopupShow())
            {
                Time.timeScale = 1f;
            }

            if(listPopupsShowing.Contains(_popup))
            {
                listPopupsShowing.Remove(_popup);
            }


            GameWindow openWindow = WindowManager.GetOpeningWindow();

            // The Menu window is re-activated only after the last popup closes and the open window
            // is none of menu, level select or play, which includes the 9999 value returned when
            // no window is active.
            if (openWindow != GameWindow.GW_MENU && openWindow != GameWindow.GW_SELECT_LEVEL &&
                openWindow != GameWindow.GW_PLAY && listPopupsShowing.Count == 0)
            {
                WindowManager.GetWindowObject("Menu").gameObject.SetActive(true);
            }
        }
    }

    public void CloseAllShowingPopup()
    {
        // Iterates backwards because each HidePopup removes its entry from listPopupsShowing.
        for (int i = listPopupsShowing.Count - 1; i >= 0; i--)
        {
            Debug.Log("close popup " + listPopupsShowing[i].ToString());
            HidePopup(listPopupsShowing[i]);
        }
    }

    /// <summary>
    /// Returns the first match's object, or null when the name is not registered.
    /// </summary>
    public GameObject GetPopupObject(PopupName _popup)
    {
        for (int i = 0, count = listPopup.Count; i < count; i++)
        {
            _popupStruct = listPopup[i];
            if (_popupStruct.popup == _popup)
            {
                return _popupStruct.popupObj;
            }
        }
        return null;
    }

    public GameObject GetPopupBoard(PopupName _popup)
    {
        foreach (PopupStruct _popupStruct in listPopup)
        {
            if (_popupStruct.popup == _popup)
            {
                return _popupStruct.board;
            }
        }
        return null;
    }

}
[System.Serializable]
public class PopupStruct
{
    public PopupName popup;
    public GameObject popupObj;
    public GameObject board;
}
