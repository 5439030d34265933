/*
 * Hosts the app's flyout shell. It builds four navigation pages up front, keyed by their root
 * page's type name, and NavigateToPage swaps them into Detail. Before each switch it may prompt
 * for a store review and counts toward an interstitial ad; image viewer pages skip both. It then
 * replaces Detail, disposes the old root page if it is disposable, and closes the flyout. ReInit
 * re-registers the localizer and rebuilds the strings, pages and flyout.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Devices;
using WordToPicture.Core.Services;
using WordToPicture.Core.Models;
using WordToPicture.Core.ViewModels;
using System.Threading.Tasks;

namespace WordToPicture.Core.Views;

[DesignTimeVisible(false)]
public partial class MainPage : FlyoutPage
{
	/// <summary>
	/// English defaults, overwritten by Localize whenever the menu pages are built.
	/// </summary>
	private string _addReviewCaption = "Word Picture Dictionary";
	private string _addReviewText = "If you like the application please add positive reviews";
	private string _addReviewButtonOkText = "Add";
	private string _addReviewButtonLaterText = "Later";

	/// <summary>
	/// Counter shared by the ad and review logic. Starting at 2 with threshold 3, the second
	/// counted navigation shows an ad, and then every fourth one does. The review prompt fires when
	/// the counter reads 1, which is two navigations after each ad.
	/// </summary>
	private int _interstitialAdSkipped = 2;
	private int _interstitialAdSkippedThreshold = 3;
	
	private readonly Dictionary<string, NavigationPage> _menuPages = new Dictionary<string, NavigationPage>();
	
	public MainPage()
    {
		InitializeComponent();
		
		InitMenuPages();
		
		FlyoutLayoutBehavior = FlyoutLayoutBehavior.Popover;
		Detail = _menuPages[typeof(WordsListPage).Name];	
	}

	private void InitMenuPages()
	{
		Localize();
		
		// Clearing first lets ReInit call this again, since Dictionary.Add throws on a duplicate
		// key.
		_menuPages.Clear();
		
		_menuPages.Add(typeof(WordsListPage).Name, new NavigationPage(new WordsListPage()));
		_menuPages.Add(typeof(CategoriesListPage).Name, new NavigationPage(new CategoriesListPage()));
		_menuPages.Add(typeof(PurchasePage).Name, new NavigationPage(new PurchasePage()));
		_menuPages.Add(typeof(AboutPage).Name, new NavigationPage(new AboutPage()));
	}
	
	public void ReInit()
	{
		// Регистрация для принудительной установки языка в приложение
		DependencyService.Register<ILocalizer, Localizer>();
		
		// пересоздание меню и страница 
		InitMenuPages();
		Flyout = new MenuPage();
		Detail = _menuPages[typeof(WordsListPage).Name];
	}
	
    public async Task NavigateToPage(string page)
    {       
	    // Unknown keys are ignored, and the current page stays.
	    if (!_menuPages.ContainsKey(page)) return;
	    
	    var newPage = _menuPages[page];
				
	    await NavigateToPage(newPage);
    }

    public async Task NavigateToPage(NavigationPage newPage)
    {        
	    // Exceptions from the review prompt or the ad are swallowed, so the page switch still
	    // happens. A null newPage also throws here on RootPage, and the null check below then
	    // skips the switch.
	    try
		{
			await ShowAddReview(newPage.RootPage);
			ShowInterstitialAd(newPage.RootPage);
		}
		catch{}
		
		if (newPage != null)
	    {
		    var oldPage = Detail as NavigationPage;
		    Detail = newPage;
		    (oldPage?.RootPage as System.IDisposable)?.Dispose();
		    
		    if(DeviceInfo.Platform == DevicePlatform.Android)
				await Task.Delay(100);
		    
			IsPresented = false; 
	    }
    }
    
	private async Task<bool> ShowAddReview(Page page)
	{
		// Settings are created fresh on each call and saved only when the user accepts. Choosing
		// Later lets the prompt return on a later cycle.
		var userSettings = new UserSettingsViewModel();

		if (userSettings.IsRated == false && _interstitialAdSkipped == 1 && !IsStartGame(page))
		{
			var ratePopup = await DisplayAlert(_addReviewCaption, _addReviewText, _addReviewButtonOkText, _addReviewButtonLaterText);
			if (ratePopup)
			{ 
				OpenAppInStore();
				userSettings.IsRated = true; 
				userSettings.Save();

				return true;
			}
		}

		return false;
	}
	
	private void ShowInterstitialAd(Page rootPage)
	{
		if (IsStartGame(rootPage))
			return;
		
		// The counter resets at the threshold whether or not an ad shows; ads show only when
		// IsLite is set.
		if (_interstitialAdSkipped == _interstitialAdSkippedThreshold)
		{
			_interstitialAdSkipped = 0;
	        
			var appSettings = DependencyService.Get<AppSettings>();

			if(appSettings.IsLite)
	        	DependencyService.Get<IAdInterstitial>().ShowAd();
		}
		else _interstitialAdSkipped++;
	}

	private void OpenAppInStore()
	{
        var appProvider = DependencyService.Get<IAppProvider>();

        appProvider.GoToAppInStore(appProvider.GetAppId());
	}
	
	// если запущен тест то не показываем рекламу
	private bool IsStartGame(Page rootPage)
	{
		// An exact type match, so subclasses of ImageViewerPage are not treated as viewer pages.
		if(typeof(ImageViewerPage) == rootPage.GetType())
			return true;
		else
			return false;
	}
	
	#region localized 
	private void Localize()
	{
		var localizer = DependencyService.Get<ILocalizer>();
		_addReviewButtonLaterText = localizer.GetString("MainPage._addReviewButtonLaterText");
		_addReviewButtonOkText = localizer.GetString("MainPage._addReviewButtonOkText");
		_addReviewCaption = localizer.GetString("MainPage._addReviewCaption");
		_addReviewText = localizer.GetString("MainPage._addReviewText");
		
	}
	#endregion
}
