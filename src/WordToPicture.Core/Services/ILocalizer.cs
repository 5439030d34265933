/*
 * Looks up a UI string by its key; Localizer, its implementation, throws for a key missing from
 * its table.
 */
namespace WordToPicture.Core.Services;

public interface ILocalizer
{
    string GetString(string key);
}
