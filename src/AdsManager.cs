/*
 * Singleton front end that forwards show and readiness calls to an ad provider. Initialize must
 * run first, because AdsProvider stays null until SetAdsProvider assigns a UnityAds instance.
 */
using UnityEngine;
using System;

public class AdsManager
{
    private AdsManager()
    {

    }

    public static AdsManager Instance = new AdsManager();

    private static IPrize Prize;

    private event EventHandler FinalizeAd;

    private AdsProviderBase AdsProvider;

    public void Initialize(AdsProvider adsProvider)
    {
        this.SetAdsProvider(adsProvider);
        this.AdsProvider.Initialize();
    }

    public void ShowVideoAd()
    {
        this.AdsProvider.ShowVideoAd();
    }

    public void ShowVideoAd(Action action)
    {
        // The provider keeps this callback until an ad finishes and then clears it, so a second
        // call made before then replaces the first callback.
        this.AdsProvider.FinalizeAd = action;
        this.ShowVideoAd();
    }

    public bool IsRewardedVideoAdReady()
    {
        return this.AdsProvider.IsRewardedVideoAdReady();
    }

    public bool IsVideoAdReady()
    {
        return this.AdsProvider.IsVideoAdReady();
    }

    private void SetAdsProvider(AdsProvider adsProvider)
    {
        this.AdsProvider = new UnityAds();
    }




}
