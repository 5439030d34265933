/*
 * Holds a two-letter language code, used as a table column name and saved as the Lang preference.
 */
namespace WordToPicture.Core.Models;

public class Language(string full)
{
    public string Full { get; } = full;
}
