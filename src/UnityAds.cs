/*
 * Registers with Unity Ads on start for the current platform and shows the placement named in
 * Consts when isCache is set. adsFinished is called only when a view finishes; skips do nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class UnityAds : MonoBehaviour, IUnityAdsListener
{
    //  真机 广告后显示可发布的，（在可测试模式下显示为激活广播）
    private bool testMode = false;
    /// <summary>
    /// Must be assigned before an ad finishes. It is called after isCache is reset.
    /// </summary>
    public Action adsFinished;
    [NonSerialized]
    public static bool isCache = false;
    private void Start()
    {
        // The listener is added before Initialize and removed in OnDestroy, so callbacks stop once
        // this object is gone.
        Advertisement.AddListener(this);
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                Advertisement.Initialize("YOUR_IOS_GAME_ID", testMode);
                break;
            case RuntimePlatform.Android:
                Advertisement.Initialize("YOUR_ANDROID_GAME_ID", testMode);
                break;
            case RuntimePlatform.WindowsEditor:
                // The editor uses the iOS game id.
                Advertisement.Initialize("YOUR_IOS_GAME_ID", testMode);
                break;
            default:
                break;
        }
    }
    void OnDestroy()
    {
        Advertisement.RemoveListener(this);
    }

    #region 结果判定
    //广告完成
    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
        try
        {
            if(showResult == ShowResult.Finished)
            {
                //播放完毕，重置广告,确保始终缓存完整
                isCache = false;
                adsFinished();
            }           
            else if (showResult == ShowResult.Skipped)
            {
                
            }
        }
        catch (Exception e)
        {
            // Any exception from adsFinished is logged here rather than escaping the ad callback.
            Debug.LogError(e);
        }
    }
    #endregion
    
    //播放视频
    public void PlayerAds()
    {
        // Without isCache set, this call does nothing.
        if (isCache)
        {
            Advertisement.Show(Consts.MY_PLACEMENT_ID);
        }
    }
    #region 可忽略
    public void OnUnityAdsReady(string placementId)
    {
        if (placementId == Consts.MY_PLACEMENT_ID)
        {
        }
    }

    public void OnUnityAdsDidError(string message)
    {
        print("错误信息:" + message);
    }
    //广告开始
    public void OnUnityAdsDidStart(string placementId)
    {
    }
    #endregion
}
