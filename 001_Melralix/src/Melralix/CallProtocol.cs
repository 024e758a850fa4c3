/*
 * Call protocols. SIP is fixed at 2, and value 1 has no member.
 */
namespace Melralix
{
    public enum CallProtocol 
    {
        Unknown = 0,
        SIP = 2

    };
}
