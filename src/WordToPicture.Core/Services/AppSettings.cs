namespace WordToPicture.Core.Services;

public class AppSettings
{
    // This is the Lite build.
    public bool IsLite => true;
}
