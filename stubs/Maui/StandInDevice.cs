// Stand-in for the phone. Microsoft.Maui.Essentials is used for real, but its plain net10.0 build has no platform
// behind Preferences, Launcher, Share and TextToSpeech, so Install() sets these through the package's SetDefault
// hooks. They keep what a phone would do as records; preferences live in memory for as long as the process.
using System.Reflection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;

namespace Microsoft.Maui.Controls;

public static class StandInDevice
{
    private static readonly Phone _phone = new();

    public static List<ShareTextRequest> Shared { get; } = new();
    public static List<Uri> Opened { get; } = new();
    public static List<string> Spoken { get; } = new();
    public static List<string> Alerts { get; } = new();

    // The button an alert is answered with: false is its cancel button.
    public static bool AlertAnswer { get; set; }

    internal static void Install()
    {
        foreach (var essential in new[] { typeof(Preferences), typeof(Launcher), typeof(Share), typeof(TextToSpeech) })
            essential.GetMethod("SetDefault", BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, [_phone]);
    }

    // A new phone, for tests: no preferences, no records.
    public static void Reset()
    {
        _phone.Clear(null);
        Shared.Clear();
        Opened.Clear();
        Spoken.Clear();
        Alerts.Clear();
        AlertAnswer = false;
    }

    private sealed class Phone : IPreferences, ILauncher, IShare, ITextToSpeech
    {
        private readonly Dictionary<string, object?> _preferences = new();

        public bool ContainsKey(string key, string? sharedName) => _preferences.ContainsKey(sharedName + "/" + key);
        public void Remove(string key, string? sharedName) => _preferences.Remove(sharedName + "/" + key);
        public void Clear(string? sharedName) => _preferences.Clear();
        public void Set<T>(string key, T value, string? sharedName) => _preferences[sharedName + "/" + key] = value;
        public T Get<T>(string key, T defaultValue, string? sharedName) =>
            _preferences.TryGetValue(sharedName + "/" + key, out var value) ? (T)value! : defaultValue;

        public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);
        public Task<bool> OpenAsync(Uri uri)
        {
            Opened.Add(uri);
            return Task.FromResult(true);
        }
        public Task<bool> OpenAsync(OpenFileRequest request) => throw new NotSupportedException();
        public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);

        public Task RequestAsync(ShareTextRequest request)
        {
            Shared.Add(request);
            return Task.CompletedTask;
        }
        public Task RequestAsync(ShareFileRequest request) => throw new NotSupportedException();
        public Task RequestAsync(ShareMultipleFilesRequest request) => throw new NotSupportedException();

        public Task<IEnumerable<Locale>> GetLocalesAsync() => Task.FromResult(Enumerable.Empty<Locale>());
        public Task SpeakAsync(string text, SpeechOptions? options = null, CancellationToken cancelToken = default)
        {
            Spoken.Add(text);
            return Task.CompletedTask;
        }
    }
}
