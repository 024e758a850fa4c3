/*
 * A call's stance on security, from not preferred through required.
 */
namespace Melralix
{
    public enum SecureCallMode
    {
        NotPreferred,
        Preferred,
        Required
    }
}
