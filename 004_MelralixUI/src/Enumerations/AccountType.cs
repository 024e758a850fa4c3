/*
 * Two account kinds, with Registered fixed at 0 and Anonymous at 1.
 */
namespace Melralix.UI.Enumerations
{
    public enum AccountType
    {
        Registered = 0,
        Anonymous = 1,
    }
}
