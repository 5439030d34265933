/*
 * Store IDs, the store page address, ad unit IDs and opening an app's store page, behind one
 * interface.
 */
namespace WordToPicture.Core.Services;

public interface IAppProvider
{
    string GetAppId();
    string GetAppUri();
    string GetInterstitialAdUnitId();
    string GetBannerAdUnitId();
    void GoToAppInStore(string appId);
}
