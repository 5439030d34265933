/*
 * Shows the bound word's picture, titled with its text. The user can zoom the page content between
 * 1x and 2x, using the toolbar items or a double tap, and can drag it with a pan gesture. Every
 * zoom goes through Zoom, which resets to the start values when the scale would fall below 1. The
 * pan handler forwards to one of two platform handlers, chosen once in the constructor. Both
 * handlers clamp the final offset to half the scaled overflow.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using WordToPicture.Core.ViewModels;

namespace WordToPicture.Core.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ImageViewerPage : ContentPage
{
    private readonly ImageViewerViewModel _viewModel;
    private const double minScale = 1;
    private const double maxScale = 2;
    private const double scaleStep = 0.25;
        
    // Для IOS
    private double _x, _y;
    private Action<object, PanUpdatedEventArgs> _panUpdated;
    
    public ImageViewerPage(ImageViewerViewModel viewModel)
	{
		InitializeComponent();

		_viewModel = viewModel;

		Title = _viewModel.Word.Text;

		// для IOS
		if(DeviceInfo.Platform == DevicePlatform.Android)
			_panUpdated = ContentViewOnPanUpdatedAndroid;
		else
			_panUpdated = ContentViewOnPanUpdatedIos;
		
		BindingContext = _viewModel;
	}

    /// <summary>
    /// For example, scale 1.75 plus a double tap (+0.5) gives 2.25, which is capped to 2. Scale 1
    /// minus a zoom out (0.25) gives 0.75, which resets instead of scaling.
    /// </summary>
    private async void Zoom(double scaleStep)
    {
        double newScale = Content.Scale + scaleStep;
        if (newScale < minScale)
        {
            RestoreScaleValues();
            return;
        }
        if (newScale > maxScale)
            newScale = maxScale;
        // Anchoring at the centre makes the content grow around its middle.
        Content.AnchorX = Content.AnchorY = 0.5;
        await Content.ScaleTo(newScale, 250, Easing.CubicInOut);
    }

    private void RestoreScaleValues()
    {
        // These animations are not awaited, so the method returns at once.
        _ = Content.ScaleTo(minScale, 250, Easing.CubicInOut);
        _ = Content.TranslateTo(0.5, 0.5, 250, Easing.CubicInOut);
        Content.TranslationX = 0.5;
        Content.TranslationY = 0.5;
        Content.AnchorX = 0.5;
        Content.AnchorY = 0.5;
    }

    // Логика масштабирования
    protected override void OnSizeAllocated(double width, double height)
    {
        // Any size change, such as a rotation, drops zoom and pan back to their start values.
        RestoreScaleValues();
        base.OnSizeAllocated(width, height);
    }
	
    private void ZoomInToolBarItemOnClicked(object sender, EventArgs e)
    {
        Zoom(scaleStep);
    }

    private void ZoomOutToolBarItemOnClicked(object sender, EventArgs e)
    {
        Zoom(-scaleStep);
    }

    // Логика перемещения
    private void ContentViewOnPanUpdated(object sender, PanUpdatedEventArgs e)
    {
        _panUpdated(sender, e);
    }    

    // Логика перемещения
    // Для Android
    private void ContentViewOnPanUpdatedAndroid(object sender, PanUpdatedEventArgs e)
    {
        switch (e.StatusType)
        {
            case GestureStatus.Running:
                // The scaled total is added on every update of the same gesture, so the offset
                // compounds rather than tracking the finger.
                Content.TranslationX += e.TotalX * Content.Scale;
                Content.TranslationY += e.TotalY * Content.Scale;
                break;
            case GestureStatus.Completed:
                // The limit is half of how far the scaled content exceeds its size. Width 400 at
                // scale 1.5 gives |600 - 400| / 2 = 100, so TranslationX is clamped to -100..100.
                // At scale 1 the limit is 0, and the content snaps back.
                double translationXLimit = Math.Abs(Content.Scale * Content.Width - Content.Width) / 2;
                Content.TranslationX = Math.Max(Math.Min(translationXLimit, Content.TranslationX), -translationXLimit);
                double translationYLimit = Math.Abs(Content.Scale * Content.Height - Content.Height) / 2;
                Content.TranslationY = Math.Max(Math.Min(translationYLimit, Content.TranslationY), -translationYLimit);
                break;
        }
    }

    // Логика перемещения
    // Для IOS
    private void ContentViewOnPanUpdatedIos(object sender, PanUpdatedEventArgs e)
    {
        switch (e.StatusType)
        {
            case GestureStatus.Running:
                // The offset is recomputed from the stored start each time, so repeated updates do
                // not compound.
                Content.TranslationX = _x + e.TotalX * Content.Scale;
                Content.TranslationY = _y + e.TotalY * Content.Scale;
                break;
            case GestureStatus.Completed:
                double translationXLimit = Math.Abs(Content.Scale * Content.Width - Content.Width) / 2;
                // The clamped offset becomes the start for the next pan.
                _x = Content.TranslationX = Math.Max(Math.Min(translationXLimit, Content.TranslationX), -translationXLimit);
                double translationYLimit = Math.Abs(Content.Scale * Content.Height - Content.Height) / 2;
                _y = Content.TranslationY = Math.Max(Math.Min(translationYLimit, Content.TranslationY), -translationYLimit);
                break;
        }
    }

    // Логика масштабирования
    private void ContentViewOnDoubleTapped(object sender, EventArgs e)
    {
        Zoom(0.5);
    }
}
