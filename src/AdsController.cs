/*
 * Decides when a video ad is due, using a shared singleton that counts games and measures time
 * since a reference moment. ShowVideoAdIfTimeToShow passes its callback to AdsManager only after
 * more than three minutes have passed and at least two games have been counted, and it resets both
 * values first.
 */
using UnityEngine;
using System;

public class AdsController
{
    private AdsController()
    {
        GamesCount = 1;
        FirstDateTime = System.DateTime.Now;
    }

    public static AdsController Instance = new AdsController();
    private TimeSpan TimeElapsed;
    private DateTime FirstDateTime;
    private int GamesCount;
    private const int MandatoryGamesCount = 2;
    private TimeSpan TimeLimit = new TimeSpan(0, 3, 0);//x minuts to call

    public void Initialize()
    {
        GamesCount = 1;
        FirstDateTime = System.DateTime.Now;
    }

    public bool IsItTimeToShowAd()
    {
        TimeElapsed = System.DateTime.Now.Subtract(FirstDateTime);
        return (TimeSpan.Compare(this.TimeElapsed, this.TimeLimit) > 0) && // Has elapsed x minutes
            GamesCount >= MandatoryGamesCount; // every y games
    }

    public void IncreaseGamesCount()
    {
        GamesCount++;
    }

    public void ShowVideoAdIfTimeToShow(Action action)
    {
        if (this.IsItTimeToShowAd())
        {
            this.FirstDateTime = System.DateTime.Now;
            // The count restarts at 1, not 0, so a single IncreaseGamesCount call reaches the
            // minimum of two again.
            this.GamesCount = 1;


            AdsManager.Instance.ShowVideoAd(action);

        }
    }


}
