/// <summary>
/// The ads providers.
/// </summary>
public enum AdsProvider
{
    /// <summary>
    /// Only Unity Ads is defined; Magija passes this value when initializing AdsManager.
    /// </summary>
    UnityAds = 0
}
