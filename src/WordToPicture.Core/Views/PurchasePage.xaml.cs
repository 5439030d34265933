/*
 * Builds the purchase page and fills its title, text spans and purchase button with strings looked
 * up by key from the localizer registered with the dependency service.
 */
using WordToPicture.Core.Services;
using WordToPicture.Core.ViewModels;
using Microsoft.Maui.Controls;

namespace WordToPicture.Core.Views;

public partial class PurchasePage : ContentPage
{
    public PurchasePage()
    {
        InitializeComponent();
        // Must follow InitializeComponent, which creates the named spans and button that Localize
        // writes to.
        Localize();
    }

    void Localize()
    {
        var loc = DependencyService.Get<ILocalizer>();

        Title = loc.GetString("PurchasePage.Title");

        SpanAppName.Text = loc.GetString("PurchasePage.SpanAppName");
        SpanAppDescription.Text = loc.GetString("PurchasePage.SpanAppDescription");
        SpanAppPurchasePro.Text = loc.GetString("PurchasePage.SpanAppPurchasePro");
        ButtonPurchase.Text = loc.GetString("PurchasePage.ButtonPurchase");
    }
}
