/*
 * Two filter choices, All and Missed, numbered 0 and 1.
 */
namespace Melralix.UI.Enumerations
{
    public enum CallHistoryFilterType
    {
        All,
        Missed,
    }
}
