// Stand-in for the Facebook SDK for Unity (Facebook.Unity), a share and sign-in service that cannot
// be reached here: only what FacebookButtonController calls. A share completes at once (not
// cancelled, no error, no post id) unless the host or a test has set the next one to be cancelled
// or to fail.
using System;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
        string PostId { get; }
    }

    public static class FB
    {
        /// <summary>Not the SDK's: the next share is cancelled.</summary>
        public static bool CancelNextShare;

        /// <summary>Not the SDK's: the next share fails with this error.</summary>
        public static string FailNextShare;

        public static void Init() { }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            ShareResult result = new ShareResult { Cancelled = CancelNextShare, Error = FailNextShare };
            CancelNextShare = false;
            FailNextShare = null;
            callback?.Invoke(result);
        }

        class ShareResult : IShareResult
        {
            public bool Cancelled { get; set; }
            public string Error { get; set; }
            public string PostId { get; set; }
        }
    }
}
