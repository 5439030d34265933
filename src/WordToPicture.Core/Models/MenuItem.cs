/*
 * A side-menu entry; tests read its Title from each menu row.
 */
namespace WordToPicture.Core.Models;

public class MenuItem
{
    public string Id { get; set; } = "";
    public string Title { get; set; } = "";
    public string ImageUrl { get; set; } = "";
}
