// Stand-in for Unity Ads 3.x (UnityEngine.Advertisements, the listener API): no ad is ever ready;
// Show answers every listener with OnUnityAdsDidError.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed = 0, Skipped = 1, Finished = 2 }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();
        public static void AddListener(IUnityAdsListener listener) { if (!listeners.Contains(listener)) listeners.Add(listener); }
        public static void RemoveListener(IUnityAdsListener listener) => listeners.Remove(listener);
        /// <summary>
        /// Initialize does nothing in this stub, unlike Unity Ads, which starts the SDK for the
        /// game id.
        /// </summary>
        public static void Initialize(string gameId, bool testMode) { }
        public static void Show(string placementId)
        {
            foreach (var l in listeners.ToArray()) l.OnUnityAdsDidError("Placement " + placementId + " is not ready");
        }
    }
}
