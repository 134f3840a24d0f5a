// Stand-ins for the app store's billing, the ad network and the analytics; each prints what it
// does. The store takes no payment unless a test sets takesPayment.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
    }

    public class StoreController
    {
        public bool takesPayment;

        readonly List<string> sold = new List<string>();

        public bool InitiatePurchase(string productId)
        {
            Debug.Log("store: " + productId + (this.takesPayment ? " paid" : " not paid"));
            if(this.takesPayment)
            {
                this.sold.Add(productId);
            }
            return this.takesPayment;
        }

        public List<string> RestoreTransactions() => this.sold;
    }
}

public class MopubCommunicator : Singleton<MopubCommunicator>
{
    bool videoReady;

    public bool hasVideo() => this.videoReady;

    public void loadVideo()
    {
        this.videoReady = true;
        Debug.Log("ads: video loaded");
    }

    public void showVideo(Action onRewarded)
    {
        this.videoReady = false;
        Debug.Log("ads: video shown");
        onRewarded();
    }

    public void destroyBanner() => Debug.Log("ads: banner removed");
}

namespace Percent.Event
{
    public class PercentTracker : MonoBehaviour
    {
        public void triggerInAppPurchase(string productId) => Debug.Log("tracker: purchase " + productId);

        public void triggerSeeAdsReward() => Debug.Log("tracker: ads reward");
    }

    public class AppCustomEventManager : Singleton<AppCustomEventManager>
    {
        public void pushEvent(string category, string action) => Debug.Log("event: " + category + " " + action);
    }
}
