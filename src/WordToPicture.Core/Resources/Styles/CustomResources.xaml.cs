/*
 * Resource dictionary class bound to CustomResources.xaml through its file path attribute, with no
 * members.
 */
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls;

namespace WordToPicture.Core.Resources.Styles;

[XamlFilePath("Resources\\Styles\\CustomResources.xaml")]
public class CustomResources : global::Microsoft.Maui.Controls.ResourceDictionary
{
}
