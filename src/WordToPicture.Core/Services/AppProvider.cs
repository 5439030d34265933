/*
 * Supplies the Lite app's store ID, its store page address and its ad unit IDs, and opens a store
 * page through the launcher. Every store value depends on whether the device runs iOS.
 */
using Microsoft.Maui.ApplicationModel;

namespace WordToPicture.Core.Services;

public class AppProvider : IAppProvider
{
    private static bool IsIos => DeviceInfo.Platform == DevicePlatform.iOS;

    public string GetAppId() => IsIos ? "YOUR_IOS_APP_STORE_ID_LITE" : "com.example.wordtopicture.lite";

    public string GetAppUri() => StoreUri(GetAppId());

    public string GetInterstitialAdUnitId() => "YOUR_INTERSTITIAL_AD_UNIT_ID";

    public string GetBannerAdUnitId() => "YOUR_BANNER_AD_UNIT_ID";

    public void GoToAppInStore(string appId) => Launcher.OpenAsync(StoreUri(appId));

    /// <summary>
    /// On iOS the ID is appended to the App Store app path; on any other platform it becomes the id
    /// query value of a Play Store details page.
    /// </summary>
    private static string StoreUri(string appId) => IsIos
        ? "https://apps.apple.com/app/id" + appId
        : "https://play.google.com/store/apps/details?id=" + appId;
}
