/*
 * Direction of a call, numbered from 1 so that zero matches no member.
 */
namespace Melralix
{
    public enum CallDirection
    {
        Incoming = 1,
        Outgoing
    };
}
