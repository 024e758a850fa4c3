/*
 * Exposes one read-only display name string.
 */
namespace Melralix.UI.Services
{
    public interface IDisplayInfoService
    {
        string Name { get; }
    }
}
