/*
 * Exposes two commands for an about screen that open a store page. Each command resolves an
 * IAppProvider through DependencyService when it runs.
 */
using System.Windows.Input;
using WordToPicture.Core.Services;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace WordToPicture.Core.ViewModels
{
    public class AboutViewModel : NotifiedModel
    {
        public AboutViewModel()
        {
            AddCommentCommand = new Command(() => OpenAppInStore());
            LearnPlayingCommand = new Command(() => GoToApplication());
        }

        public ICommand AddCommentCommand { get; }
        public ICommand LearnPlayingCommand { get; }

        void OpenAppInStore()
        {
            var appProvider = DependencyService.Get<IAppProvider>();
            // The store id is supplied by the provider rather than hard-coded here.
            appProvider.GoToAppInStore(appProvider.GetAppId());
        }

        void GoToApplication()
        {
            var appProvider = DependencyService.Get<IAppProvider>();

            // iOS gets its own literal store id; every other platform falls through to the
            // package-style id.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
                appProvider.GoToAppInStore("YOUR_IOS_APP_STORE_ID");
            else
                appProvider.GoToAppInStore("com.example.wordcardgame");
        }
    }
}
