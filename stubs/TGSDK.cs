// Plain stand-in for the Together ad SDK (TGSDK). No ad service is rebuilt: ShowAd shows nothing
// and reports the ad closed after being watched to the end (award true).
using System;

namespace Together
{
    public static class TGSDK
    {
        public static Action<string, string, bool> AdCloseCallback;
        public static Action<string, string, string> AdShowFailedCallback;

        public static void Initialize(string appId)
        {
        }

        public static void PreloadAd()
        {
        }

        public static void ShowAd(string scene)
        {
            AdCloseCallback?.Invoke(scene, "", true);
        }
    }
}
