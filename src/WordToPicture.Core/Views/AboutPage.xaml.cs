/*
 * Builds the about page from its XAML, then fills the title, text spans and buttons with localized
 * strings; its share toolbar handler sends the app's URI titled with the localized app name.
 */
using System;
using System.ComponentModel;
using WordToPicture.Core.Services;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using WordToPicture.Core.ViewModels;
using WordToPicture.Core.Models;

namespace WordToPicture.Core.Views
{
    [DesignTimeVisible(false)]
    public partial class AboutPage : ContentPage
    {
        private async void ShareToolBarItemOnClicked(object sender, EventArgs e)
        {
             IAppProvider appProvider = DependencyService.Get<IAppProvider>();
   
            // The title reuses the app name text that Localize put into SpanAppName, so the share
            // sheet shows the same name as the page.
            var request = new ShareTextRequest
            {
                Uri = appProvider.GetAppUri(),
                Title = SpanAppName.Text
            };
            await Share.RequestAsync(request);
        }

        public AboutPage()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because the named spans and buttons it sets
            // exist only once the XAML is loaded.
            Localize();
        }

         void Localize()
        {
            ILocalizer localizer = DependencyService.Get<ILocalizer>();
            AppSettings appSettings = DependencyService.Get<AppSettings>();

            this.Title = localizer.GetString("AboutPage.Title");

            SpanAppName.Text = localizer.GetString("AboutPage.SpanAppName");
            SpanAppDescription.Text = localizer.GetString("AboutPage.SpanAppDescription");
            ButtonAddComment.Text = localizer.GetString("AboutPage.ButtonAddComment");
            ButtonLearnPlaying.Text = localizer.GetString("AboutPage.ButtonLearnPlaying");
            SpanAppComment.Text = localizer.GetString("AboutPage.SpanAppComment");
        }
    }
}
