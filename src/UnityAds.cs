/*
 * Provider backed by Unity Ads that shows the "video" placement with a result callback. It reports
 * a placement as ready only while none of its own ads is showing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : AdsProviderBase
{
    private const string RewardedVideoId = "rewardedVideo";
    private const string VideoId = "video";

    public override void ShowVideoAd()
    {

        if (!this.IsVideoAdReady())
            return;

        this.IsBeingShown = true;
        // HandleShowResult clears IsBeingShown once Unity Ads reports any result.
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show(VideoId, options);
    }

    private void HandleShowResult(ShowResult result)
    {
        this.IsBeingShown = false;
        switch (result)
        {
            // Only a finished ad runs the completion callback. A skipped or failed ad leaves the
            // callback stored, so it runs after a later finished ad.
            case ShowResult.Finished:
                this.OnFinalizeAd();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    public override bool IsRewardedVideoAdReady()
    {
        return Advertisement.IsReady(UnityAds.RewardedVideoId) && !this.IsBeingShown;
    }

    public override bool IsVideoAdReady()
    {
        return Advertisement.IsReady(UnityAds.VideoId) && !this.IsBeingShown;
    }
}
