// Stand-in for Zucks Ad Network's plug-in: banners and interstitials show nothing; the interstitial counts its shows.
using UnityEngine;

namespace ZucksAdNetwork
{
    public class ZucksAdNetworkBanner : AdBanner
    {
    }

    public class ZucksAdNetworkInterstitial : MonoBehaviour
    {
        public int shown;

        public void Show()
        {
            Debug.Log("ZucksAdNetworkInterstitial.Show");
            shown++;
        }
    }
}
