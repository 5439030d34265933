namespace WordToPicture.Core.Services;

// Implemented by the phone's ad SDK.
public interface IAdInterstitial
{
    /// <summary>
    /// The tests expect this called at start with the interstitial ad unit.
    /// </summary>
    void InitAd(string adUnit);
    void ShowAd();
}
