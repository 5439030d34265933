/*
 * Declares a MAUI view with a bindable AdUnitId string that defaults to empty, so XAML can set or
 * bind it.
 */
using System;
using Microsoft.Maui.Controls;

namespace WordToPicture.Core.Views
{
    public class AdMobView : View
    {
        public static readonly BindableProperty AdUnitIdProperty = BindableProperty.Create(nameof(AdUnitId), typeof(string), typeof(AdMobView), String.Empty);

        public string AdUnitId
        {
            get => (string)GetValue(AdUnitIdProperty);
            set => SetValue(AdUnitIdProperty, value);
        }

    }
}
