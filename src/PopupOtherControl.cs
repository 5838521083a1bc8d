/*
 * Runs a popup of social actions. Each time it is enabled it fills six button labels from
 * LanguageManager. Each public method then opens a URL, starts a Facebook or Firebase invite or
 * share, or shows the rate popup. FB.Init runs in Awake so that the SDK is initialized before the
 * Facebook calls below. Invite and share results are only logged, and the fan-page visit and the
 * Messenger share each add one to a daily quest counter.
 */
using Facebook.Unity;
using Firebase.Invites;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class PopupOtherControl : MonoBehaviour
{
    public Text tDailyGift,tInviteFriends,tLikePage,tRateUs,tMoreGames,tShareGame; 
    /// <summary>
    /// OnEnable runs every time the popup is shown, so the labels are read again and pick up a
    /// language change made while the popup was hidden.
    /// </summary>
    private void OnEnable()
    {
        InitText();
    }

    private void InitText()
    {
       tDailyGift.text= LanguageManager.GetText(LanguageKey.title_dailygift);
        tInviteFriends.text = LanguageManager.GetText(LanguageKey.btn_invite_fr);
        tLikePage.text = LanguageManager.GetText(LanguageKey.btn_fanpage);
        tRateUs.text = LanguageManager.GetText(LanguageKey.btn_likeus);
        tMoreGames.text = LanguageManager.GetText(LanguageKey.btn_moregame);
        tShareGame.text = LanguageManager.GetText(LanguageKey.btn_sharegame);
    }

    void Awake()
    {
        FB.Init();
    }

    public void ViewFanPage()
    {
        
        if (AndroidNativeFunctions.isInstalledApp("com.facebook.katana"))
        {
            Application.OpenURL(GameDefine.instance.fanpageUrl);
        }
        else
        {
            string fanpageUrl = GameDefine.instance.fanpageUrl.Replace("fb://page/", "https://www.facebook.com/");
            Application.OpenURL(fanpageUrl);
        } 
        // The quest counter rises in both branches, with no check that the URL actually opened.
        DailyQuestControl.IncreaseQuestValue(IDDailyQuest.SOCIAL_GO_FANPAGE, 1);
    }

    /// <summary>
    /// /////////////INVITE FRIEND////////////////
    /// </summary>
    public void InviteFriendFB()
    {
        FB.Mobile.AppInvite(
            new Uri("https://play.google.com/store/movies/details/Deadpool?id=_Dc1JcdJl1Q"),
            new Uri("https://lh3.googleusercontent.com/BseWn3EYwRd2LnO6dXUGspH8ymYXkO5SG8opLQcn1QTonfTsFl7Jl1uPTW8icMFB54PU=w200-h300-rw"),
            InviteFBCallBack);
    }

    void InviteFBCallBack(IAppInviteResult result)
    {
        Debug.Log("Result : " + result.RawResult);
    }

    public void InviteFirebase()
    {
        var invite = new Invite()
        {
            TitleText = "Anh ơi ! Chơi trò xếp hình với em nha",
            MessageText = "Ư...chơi với em đi anh , một mình em thì làm sao mà chơi được",
            CallToActionText = "Free",
            DeepLinkUrl = new Uri("https://play.google.com/store/apps/details?id=" +Application.identifier),
        };

        // ContinueWith with no scheduler may run HandleSentInvite off Unity's main thread, and the
        // handler touches no Unity objects, only Debug.Log.
        FirebaseInvites.SendInviteAsync(invite).ContinueWith(HandleSentInvite);
    }
    void HandleSentInvite(Task<SendInviteResult> sendTask)
    {
        // Canceled and faulted are tested first because IsCompleted is also true for those tasks,
        // so only a successful task reaches Result.
        if (sendTask.IsCanceled)
        {
            Debug.Log("Invitation canceled.");
        }
        else if (sendTask.IsFaulted)
        {
            Debug.Log("Invitation encountered an error:");
            Debug.Log(sendTask.Exception.ToString());
        }
        else if (sendTask.IsCompleted)
        {
            // InvitationIds is copied into a list only to get its count.
            int inviteCount = new List<string>(sendTask.Result.InvitationIds).Count;
            Debug.Log("SendInvite: " + inviteCount + " invites sent successfully.");
            foreach (string id in sendTask.Result.InvitationIds)
            {
                Debug.Log("SendInvite: Invite code: " + id);
            }
        }
    }

    public void Rate()
    {
        PopupManager.instance.ShowPopup(PopupName.POPUP_RATE, 0.7f,0);
    }

    public void Share()
    {
        FB.ShareLink(new Uri("https://play.google.com/store/apps/details?id=" + Application.identifier),
            "Protect your Galaxy",
            "Become a hero", 
            new Uri("https://images.example/share.jpg"),
            ShareCallBack);
    }

    void ShareCallBack(IShareResult result)
    {
        Debug.Log("Share result : " + result.RawResult);
        // Cancellation and errors share one branch. A non-empty PostId is logged on its own, and
        // the generic success message appears only when neither case applies.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else if (!String.IsNullOrEmpty(result.PostId)) 
        {
            Debug.Log(result.PostId);
        }
        else
        {
            Debug.Log("ShareLink success!");
        }
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }


    public void ShareViaFBMessenger()
    {
        // Quest progress is added only when package com.facebook.orca is installed and the share
        // URL is opened. Otherwise a toast is shown and the counter is left unchanged.
        if (AndroidNativeFunctions.isInstalledApp("com.facebook.orca"))
        {
            Application.OpenURL(
                "fb-messenger://share?link=" + Uri.EscapeUriString("https://play.google.com/store/apps/details?id=com.galaxy.shooter.alien") + 
                "&app_id=" + Uri.EscapeUriString("YOUR_FACEBOOK_APP_ID"));
            DailyQuestControl.IncreaseQuestValue(IDDailyQuest.SOCIAL_INVITE_FRIEND, 1);
        }
        else
        AndroidNativeFunctions.ShowToast("Facebook Messenger are missing", true);
    }
}
