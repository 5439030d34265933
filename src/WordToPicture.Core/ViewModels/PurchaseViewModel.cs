using System.Windows.Input;
using WordToPicture.Core.Services;

namespace WordToPicture.Core.ViewModels;

// Buying is done in the store, where the Pro app is a separate app: nothing unlocks here.
public class PurchaseViewModel : NotifiedModel
{
    public PurchaseViewModel()
    {
        PurchaseCommand = new Command(() => DependencyService.Get<IAppProvider>().GoToAppInStore(
            DeviceInfo.Platform == DevicePlatform.iOS ? "YOUR_IOS_APP_STORE_ID_PRO" : "com.example.wordtopicture.pro"));
    }

    public ICommand PurchaseCommand { get; }
}
