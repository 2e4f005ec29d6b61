using UnityEngine;



/// <summary>
/// Prize rarity.
/// </summary>
[System.Serializable]
public enum PrizeRarity
{
    /// <summary>
    /// Values start at 1, so the default value 0 of this enum maps to no named rarity.
    /// </summary>
    Common = 1,
    Moderate = 2,
    Rare = 3,
}

/// <summary>
/// Interface IPrize: Prize object for wheel prizes
/// </summary>
public interface IPrize
{
    /// <summary>
    /// Gets the prize rarity.
    /// </summary>
    /// <value>The prize rarity.</value>
    PrizeRarity PrizeRarity {get;}

    /// <summary>
    /// Player got this prize
    /// </summary>
    IPrize GivePlayerPrize();

    /// <summary>
    /// Do message actions
    /// </summary>
    void DoMessageActions();

    /// <summary>
    /// Adds to UI.
    /// </summary>
    /// <param name="obj">Object.</param>
    void AddToUi(GameObject obj);

    /// <summary>
    /// Checks if player has already got this prize.
    /// </summary>
    /// <returns><c>true</c>, if already got prize was hased, <c>false</c> otherwise.</returns>
    bool HasAlreadyGotPrize();

    /// <summary>
    /// Animates the wheel.
    /// </summary>
    float StartWheelIconAnimation();

    /// <summary>
    /// Copy this instance.
    /// </summary>
    IPrize Copy();
}
