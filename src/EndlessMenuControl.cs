/*
 * Fills the endless-mode menu each time it is enabled, with localized labels, the best wave, total
 * endless time and progress toward the next reward milestone. Milestones fall every 20 waves.
 * Claim grants one epic chest for the milestone reached, advances the reward level, redraws the
 * menu through Init and saves.
 */
using UnityEngine;
using System.Text;
using DG.Tweening;
using UnityEngine.UI;
public class EndlessMenuControl : MonoBehaviour
{
    public Text tEndless;
    public Text tInfo;
    public Text tStartprogressValue;
    public Text tEndProgressValue;
    public Text tClaim;

    public Text tReward;
    public Text tRewardValue;
    public Text tHighestWave;
    public Text tTime;
    public Text tPlay;

    public Button bClaim;

    public Image iProgressBarValue;

    public Image iRewardChest;
    private StringBuilder sb;
    private string info;

    private string sTime;
    private int time;

    private void OnEnable()
    {
        Init();
    }

    private void Init()
    {
        tPlay.text = LanguageManager.GetText(LanguageKey.btn_play);
        tClaim.text = LanguageManager.GetText(LanguageKey.btn_claim);
        tEndless.text = LanguageManager.GetText(LanguageKey.title_endless);
        info = LanguageManager.GetText(LanguageKey.msg_in_this_mode_earn_gold);
        // The message's {0} placeholder is filled with the fixed amount 10.
        info = info.Replace("{0}", "10");
        tInfo.text = info;
        tReward.text = LanguageManager.GetText(LanguageKey.title_reward);
        tHighestWave.text = LanguageManager.GetText(LanguageKey.msg_highest_wave) + " <color=#e6ff00ff>" + GameManager.dataSave.endlessHighestWave.ToString()+"</color>";
        time = GameManager.dataSave.endlessTime.GetValue();
        // Seconds become hh:mm:ss; for example, 3725 gives 01:02:05.
        sTime = (time / 3600).ToString("00") + ":" + (time % 3600 / 60).ToString("00") + ":" + (time % 60).ToString("00");
        tTime.text = LanguageManager.GetText(LanguageKey.msg_time) + " <color=#e6ff00ff>" + sTime + "</color>";
        // At reward level L the bar runs from wave L*20 to (L+1)*20, so level 2 shows 40 to 60.
        tStartprogressValue.text = (GameManager.dataSave.endlessRewardLevel.GetValue() * 20).ToString();
        tEndProgressValue.text = ((GameManager.dataSave.endlessRewardLevel.GetValue() + 1) * 20).ToString();

        // Claim is offered only once the best wave reaches the next milestone, which at level 2
        // means wave 60 or more.
        if (GameManager.dataSave.endlessHighestWave.GetValue() >= (GameManager.dataSave.endlessRewardLevel.GetValue() + 1) * 20)
        {
            bClaim.gameObject.SetActive(true);
        }
        else
        {
            bClaim.gameObject.SetActive(false);
        }

        // The fill runs across the 20 waves from this milestone to the next, e.g. a best wave of
        // 45 at reward level 2 gives 0.25. Not clamped: a best wave above the next milestone gives
        // a fill above 1, which Unity draws as full.
        iProgressBarValue.fillAmount = (GameManager.dataSave.endlessHighestWave.GetValue() - GameManager.dataSave.endlessRewardLevel.GetValue() * 20) / 20f;
    }

    public void Play()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        PopupManager.instance.ShowPopup(PopupName.POPUP_LEVEL, 0.7f, 0);
    }

    /// <summary>
    /// Claim does not recheck the milestone itself; it relies on Init having hidden bClaim.
    /// </summary>
    public void Claim()
    {
        GameManager.CreateRewardEffect(1, iRewardChest.transform.position, GameDefine.instance.sprChestEpic, 1, true);
        GameManager.dataSave.chestEpicCount += new SafeInt(1);
        GameManager.dataSave.endlessRewardLevel++;
        // Rerunning Init moves the labels and bar on to the next milestone and hides bClaim unless
        // the best wave already reaches that milestone too.
        Init();
        GameManager.SaveData();
    }
}
