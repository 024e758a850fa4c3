/*
 * Declares a marker interface that has no members to implement.
 */
namespace Melralix.ViewModels.Common
{
    public interface IUIBoundary
    {
    }
}
