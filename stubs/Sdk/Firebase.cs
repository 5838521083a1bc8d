// Stand-in for Firebase Invites (Firebase.Invites): nothing is sent; every invite comes back cancelled.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.Invites
{
    public class Invite
    {
        public string TitleText { internal get; set; }
        public string MessageText { internal get; set; }
        public string CallToActionText { internal get; set; }
        public Uri DeepLinkUrl { internal get; set; }
    }

    public class SendInviteResult
    {
        public IEnumerable<string> InvitationIds { get; }

        SendInviteResult()
        {
        }
    }

    public static class FirebaseInvites
    {
        public static Task<SendInviteResult> SendInviteAsync(Invite invite)
        {
            Debug.Log("Invite asked: " + invite.TitleText + " / " + invite.MessageText + " / " + invite.CallToActionText + " / " + invite.DeepLinkUrl);
            // Awaiting this already-cancelled task throws TaskCanceledException, and continuations
            // see IsCanceled, never a result.
            return Task.FromCanceled<SendInviteResult>(new CancellationToken(true));
        }
    }
}
