/*
 * Provider that reports every ad as ready and only logs a message, so it never calls OnFinalizeAd
 * and completion callbacks never run.
 */
using UnityEngine;

public class PCBuild : AdsProviderBase
{
    override public void Initialize()
    {

    }

    override public bool IsRewardedVideoAdReady()
    {
        return true;
    }
    override public bool IsVideoAdReady()
    {
        return true;
    }

    override public void ShowVideoAd()
    {
        Debug.Log("There will be shown video ad");
    }
}
