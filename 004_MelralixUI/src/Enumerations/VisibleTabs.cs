/*
 * Four tab values, Dialer through Messages, numbered 0 through 3.
 */
namespace Melralix.UI.Enumerations
{
    public enum VisibleTabs
    {
        Dialer,
        Contacts,
        History,
        Messages,
    }
}
