/*
 * Base for ad providers, whose subclasses show ads and report readiness. They call OnFinalizeAd
 * when an ad completes, which clears the showing flag and runs the stored callback once.
 */
using UnityEngine;
using System;

public abstract class AdsProviderBase
{
    protected bool IsBeingShown;
    public Action FinalizeAd;

    public virtual void Initialize()
    {
        this.IsBeingShown = false;
    }

    public abstract void ShowVideoAd();
    public abstract bool IsVideoAdReady();
    public abstract bool IsRewardedVideoAdReady();

    public void OnFinalizeAd()
    {
        this.IsBeingShown = false;
        if (this.FinalizeAd != null)
        {
            this.FinalizeAd();
            this.FinalizeAd = null;

        }
    }


}
