/*
 * Registered and Anonymous, with explicit values 8 and 10.
 */
namespace Melralix.UI.Enumerations
{
    public enum UserProfiles
    {
        Registered = 8,
        Anonymous = 10,
    }
}
