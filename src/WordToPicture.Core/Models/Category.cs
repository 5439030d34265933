namespace WordToPicture.Core.Models;

// IsActive: a free category, or any category in the Pro app.
public record Category(string Name, string ImageUrl, bool IsActive);
