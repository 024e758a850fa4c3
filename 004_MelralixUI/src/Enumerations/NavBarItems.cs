/*
 * Four navigation entries in declared order, numbered 0 through 3.
 */
namespace Melralix.UI.Enumerations
{
    public enum NavBarItems
    {
        Directory,
        Contacts,
        History,
        SignMail,
    }
}
