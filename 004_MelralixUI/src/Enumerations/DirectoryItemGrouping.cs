/*
 * Two grouping choices, Name and Category, numbered implicitly 0 and 1.
 */
namespace Melralix.UI.Enumerations
{
    public enum DirectoryItemGrouping
    {
        Name,
        Category,
    }
}
