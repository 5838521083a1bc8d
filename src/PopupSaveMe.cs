/*
 * Revive prompt shown after the player dies. OnEnable picks which buy buttons to show from how
 * many revives were already used. Continue charges coins or a crystal, or starts a rewarded video,
 * and ResumeGame brings the player back with a shield. Skip moves on to the lose popup instead.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopupSaveMe : MonoBehaviour
{
    /// <summary>
    /// Continue receives these as ints: 0 is coin, 1 crystal, 2 video and 3 heart.
    /// </summary>
    private enum ContinueType
    {
        ByCoin,
        ByCrystal,
        ByWatchVideo,
        ByUseHeart
    }
    public Button bBuy1;
    public Button bBuy2;
    public Button bBuy3;
    public Text tBuy1;
    public Text tBuy2;
    public Text tBuy3;
    public Text tTitle;
    public Text tDes;
    public Text tSkip;

    void OnEnable()
    {
        tTitle.text = LanguageManager.GetText(LanguageKey.msg_save_me);
        tDes.text = LanguageManager.GetText(LanguageKey.msg_do_you_want_resurrect);
        tSkip.text = LanguageManager.GetText(LanguageKey.txt_skip);
        // The first revive offers bBuy1 and bBuy2. From the second on only bBuy3 shows, because
        // ResumeGame raises continuePlayLevel each time.
        switch (GameplayControl.instance.continuePlayLevel)
        {
            case 0:
                bBuy1.gameObject.SetActive(true);
                bBuy2.gameObject.SetActive(true);
                bBuy3.gameObject.SetActive(false);
                break;
            case 1:
                bBuy1.gameObject.SetActive(false);
                bBuy2.gameObject.SetActive(false);
                bBuy3.gameObject.SetActive(true);
                break;
            default:
                bBuy1.gameObject.SetActive(false);
                bBuy2.gameObject.SetActive(false);
                bBuy3.gameObject.SetActive(true);
                break;
        }
    }

    public void Skip()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        GameManager.gameState = GameState.LOSE_POPUP;
        GameplayPopupControl.instance.ShowPopup();
        PopupManager.instance.HidePopup(PopupName.POPUP_SAVE_LIFE);
    }
    public static void ResumeGame()
    {
        Time.timeScale = 1;
        GameplayControl.instance.continuePlayLevel += 1;
        GameplayControl.instance.player.gameObject.SetActive(true);
        GameplayControl.instance.player.gameObject.transform.position = new Vector3(0, -10, 0);
        Player.Instance.checkActive = false;
        Player.Instance.ActiveShield(Player.ShieldType.REBIRTH);
        // The player re-enters from y = -10 and glides to y = -4 over two seconds, whatever
        // Time.timeScale is. The state turns PLAYING only when the glide ends.
        GameplayControl.instance.player.gameObject.transform.DOMove(new Vector3(0, -4f, 0), 2f).SetUpdate(true).OnComplete(delegate ()
        {
            GameManager.gameState = GameState.PLAYING;
        }); 
        PopupManager.instance.HidePopup(PopupName.POPUP_SAVE_LIFE);
        
    }
    public void Continue(int continueType)
    {
        switch ((ContinueType)continueType)
        {
            case ContinueType.ByCoin:
               
                // A coin revive costs 2000; exactly 2000 gold is enough.
                if (GameManager.dataSave.coin.GetValue() >= 2000)
                {
                    GameManager.dataSave.coin -= new SafeInt(2000);
                    ResumeGame();
                    PopupManager.instance.HidePopup(PopupName.POPUP_SAVE_LIFE);
                }
                else
                {
                    GameManager.ShowNotify(LanguageKey.msg_not_enough_gold, "Caution");
                    return;
                }
                break;
            case ContinueType.ByCrystal:

                // Costs one crystal per revive, and any positive balance is enough.
                if (GameManager.dataSave.crystal.GetValue() > 0)
                {
                    GameManager.dataSave.crystal -= new SafeInt(1);
                    ResumeGame();
                    PopupManager.instance.HidePopup(PopupName.POPUP_SAVE_LIFE);

                }
                else
                {
                    GameManager.ShowNotify(LanguageKey.msg_not_enough_crystal, "Caution");
                    return;
                }
                break;
            case ContinueType.ByUseHeart:
                // Choosing hearts only closes the popup; nothing here resumes play.
                PopupManager.instance.HidePopup(PopupName.POPUP_SAVE_LIFE);
                break;
            case ContinueType.ByWatchVideo:
                // The popup stays open while the video plays, and nothing here resumes the game.
                if (SUGame.Get<SUAdmob>().isUnityAdsReady)
                {
                    SUGame.Get<SUAnalytics>().FreeBooster("More_Life");
                    SUGame.Get<SUAdmob>().ShowUnityAds(RewardVideoType.AddOneLife);
                }
                else
                {
                    GameManager.ShowNotify(LanguageKey.msg_no_video_show, "Caution");
                }
                break;
        }
    }
}
