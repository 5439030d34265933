namespace WordToPicture.Core.Models;

// Text: the word in the chosen language; OriginalText: in English; TranslatedText: in the chosen language, empty for English.
public record Word(string Text, string OriginalText, string TranslatedText, string ImageUrl);
