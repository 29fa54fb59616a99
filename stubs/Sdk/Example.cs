// Stand-in for the ByteDance/Pangle ad SDK's `Example` script (the demo MonoBehaviour that ships with
// the SDK and drives its rewarded video). No ad ever loads here, so showing never rewards; only a
// test's own call (FinishRewardAdForTest) makes an ad finish, which reaches HeadlinesAds.AwardDistribution.
using UnityEngine;

public sealed class Example : MonoBehaviour
{
    /// <summary>
    /// Loads a rewarded video. No ad network is reachable, so nothing becomes ready.
    /// </summary>
    public void LoadExpressRewardAd()
    {
        Debug.Log("Example.LoadExpressRewardAd: no ad loaded");
    }

    /// <summary>
    /// Shows the loaded rewarded video. None is loaded, so nothing plays and nothing is rewarded.
    /// </summary>
    public void ShowExpressRewardAd()
    {
        Debug.Log("Example.ShowExpressRewardAd: no ad loaded");
    }

    /// <summary>
    /// Releases the current ad; none is ready afterwards.
    /// </summary>
    public void DisposeAds()
    {
        if (HeadlinesAds.headlinesAds != null)
        {
            HeadlinesAds.headlinesAds.isAds = false;
        }
    }

    /// <summary>
    /// Test only: an ad has loaded (what the SDK's load callback reports).
    /// </summary>
    public void LoadRewardAdForTest()
    {
        HeadlinesAds.headlinesAds.isAds = true;
    }

    /// <summary>
    /// Test only: an ad was loaded and watched to the end (the SDK's reward callback).
    /// </summary>
    public void FinishRewardAdForTest()
    {
        HeadlinesAds.headlinesAds.isAds = true;
        HeadlinesAds.headlinesAds.AwardDistribution();
    }
}
