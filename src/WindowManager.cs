/*
 * Switches between the full-screen windows listed in GameDefine.instance.listWindow. Both
 * OpenWindow overloads close every showing popup, fade fadeImage in over 0.5 s, and at full cover
 * deactivate active windows and activate the one whose name or GameWindow matches, reset the
 * camera to (0, 0, -10), then fade back out and disable the image. The tweens use SetUpdate(true),
 * so switching works while Time.timeScale is 0. The query helpers return the first active window
 * or a window by name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WindowManager : MonoBehaviour
{
    public static void OpenWindow(string name)
    {
        PopupManager.instance.CloseAllShowingPopup();

        // Enabled before the fade so the image can cover the screen while windows are swapped.
        GameDefine.instance.fadeImage.enabled = true;
        GameDefine.instance.fadeImage.DOFade (1f, 0.5f).SetUpdate (true).OnComplete (() => {
            // Every entry whose name matches is activated, so duplicate names would open several
            // windows at once.
            for (int i = 0; i < GameDefine.instance.listWindow.Count; i++) {
                if (GameDefine.instance.listWindow [i].windowObject.activeInHierarchy) {
                    GameDefine.instance.listWindow [i].windowObject.SetActive (false);
                }
                if (GameDefine.instance.listWindow [i].name == name) {
                    GameDefine.instance.listWindow [i].windowObject.SetActive (true);
                }
            }
            Camera.main.transform.position = new Vector3(0f, 0f, -10f);

            GameDefine.instance.fadeImage.DOFade (0f, 0.5f).SetUpdate (true).OnComplete (() => {
                GameDefine.instance.fadeImage.enabled = false;
            });
        });
    }

	public static void OpenWindow(GameWindow window){
        // Leaving gameplay stops its coroutines and pending invokes, clears pooled objects and
        // destroys the boss before the fade begins.
        if(GetOpeningWindow() == GameWindow.GW_PLAY)
        {
            GameplayControl.instance.StopAllCoroutines();
            GameplayControl.instance.CancelAllInvokeMethod();
            PoolManager.ClearAllPoolObject();

            if (GameplayControl.instance.mainBoss != null)
            {
                Destroy(GameplayControl.instance.mainBoss.gameObject);
            }
        }

        PopupManager.instance.CloseAllShowingPopup();

        GameDefine.instance.fadeImage.enabled = true;
		GameDefine.instance.fadeImage.DOFade (1f, 0.5f).SetUpdate (true).OnComplete (() => {
			for (int i = 0; i < GameDefine.instance.listWindow.Count; i++) {
				if (GameDefine.instance.listWindow [i].windowObject.activeInHierarchy) {
					GameDefine.instance.listWindow [i].windowObject.SetActive (false);
				}
				if (GameDefine.instance.listWindow [i].gameWindow == window) {
					GameDefine.instance.listWindow [i].windowObject.SetActive (true);
				}
			}
			Camera.main.transform.position = new Vector3(0f, 0f, -10f);

            // The background changes while the screen is fully covered.
            if (window == GameWindow.GW_SELECT_LEVEL)
            {
                LoopBackgroundControl.instance.ChangeBackground();
            }

			GameDefine.instance.fadeImage.DOFade (0f, 0.5f).SetUpdate (true).OnComplete (() => {
				GameDefine.instance.fadeImage.enabled = false;
			});
		});
	}

    public static string GetOpeningWindowName()
    {
        for (int i = 0; i < GameDefine.instance.listWindow.Count; i++)
        {
            if (GameDefine.instance.listWindow[i].windowObject.activeInHierarchy)
            {
                return GameDefine.instance.listWindow[i].name;
            }
        }
        // Empty when no window is active.
        return string.Empty;
    }

	public static GameWindow GetOpeningWindow(){
        for (int i = 0; i < GameDefine.instance.listWindow.Count; i++)
        {
            // Entries with a missing windowObject are skipped here, unlike GetOpeningWindowName.
            if (GameDefine.instance.listWindow[i].windowObject != null)
            {
                if (GameDefine.instance.listWindow[i].windowObject.activeInHierarchy)
                {
                    return GameDefine.instance.listWindow[i].gameWindow;
                }
            }
        }
        // 9999 is returned when no window is active and matches none of the GameWindow values
        // compared against in PopupManager.HidePopup.
        return (GameWindow)9999;
    }

    public static GameObject GetWindowObject(string windowName)
    {
        for (int i = 0; i < GameDefine.instance.listWindow.Count; i++)
        {
            if (GameDefine.instance.listWindow[i].name == windowName)
            {
                return GameDefine.instance.listWindow[i].windowObject;
            }
        }

        // Null when no entry has that name.
        return null;
    }
}
