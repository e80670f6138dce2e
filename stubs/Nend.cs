// Stand-in for nend's plug-in: banners show nothing; a full board ad loads on the next frame and counts its shows.
using System;
using UnityEngine;

namespace NendUnityPlugin.AD
{
    public class NendAdBanner : AdBanner
    {
    }
}

namespace NendUnityPlugin.Common
{
    using NendUnityPlugin.AD;

    public static class NendUtils
    {
        public static NendAdBanner GetBannerComponent(string name)
        {
            return GameObject.Find(name).GetComponent<NendAdBanner>();
        }
    }
}

namespace NendUnityPlugin.AD.FullBoard
{
    public class NendAdFullBoard
    {
        public enum FullBoardAdErrorType
        {
            FailedAdRequest,
            FailedDownloadImage,
            InvalidAdSpaces
        }

        public static int shown;
        public event Action<NendAdFullBoard> AdLoaded, AdShown, AdClicked, AdDismissed;
        public event Action<NendAdFullBoard, FullBoardAdErrorType> AdFailedToLoad;

        public static NendAdFullBoard NewFullBoardAd(string spotId, string apiKey)
        {
            return new NendAdFullBoard();
        }

        /// <summary>
        /// Load always raises AdLoaded on the next frame and never AdFailedToLoad, while nend's
        /// plug-in requests the ad over the network, which can fail.
        /// </summary>
        public void Load()
        {
            Host.later.Add(delegate { AdLoaded?.Invoke(this); });
        }

        public void Show()
        {
            Debug.Log("NendAdFullBoard.Show");
            shown++;
            AdShown?.Invoke(this);
        }
    }
}
