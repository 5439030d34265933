// Stand-in for the types of .NET MAUI's core (Microsoft.Maui) that the app names.
namespace Microsoft.Maui;

public interface IActivationState;

public class Easing
{
    /// <summary>
    /// Holds no curve, unlike MAUI's.
    /// </summary>
    public static readonly Easing CubicInOut = new();
}
