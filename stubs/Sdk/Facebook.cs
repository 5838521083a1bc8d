// Stand-in for the Facebook SDK (Facebook.Unity): no app installed, nothing is sent; callbacks report cancelled.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public interface IAppInviteResult : IResult
    {
    }

    public static class FB
    {
        /// <summary>
        /// The SDK's Init also accepts optional callbacks and starts the SDK; this one takes none
        /// and does nothing.
        /// </summary>
        public static void Init()
        {
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Debug.Log("Facebook share asked: " + contentURL + " / " + contentTitle + " / " + contentDescription + " / " + photoURL);
            if (callback != null) Engine.NextFrame(() => callback(new CancelledResult()));
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
            {
                Debug.Log("Facebook app invite asked: " + appLinkUrl + " / " + previewImageUrl);
                if (callback != null) Engine.NextFrame(() => callback(new CancelledResult()));
            }
        }

        sealed class CancelledResult : IShareResult, IAppInviteResult
        {
            public string Error { get { return null; } }
            public string RawResult { get { return "{\"cancelled\":true}"; } }
            public bool Cancelled { get { return true; } }
            public string PostId { get { return null; } }
        }
    }
}
