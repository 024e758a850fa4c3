/*
 * Encryption level of a call: none, AES-128 or AES-256, valued 0, 1 and 2.
 */
namespace Melralix
{
    public enum EncryptionState
    {
        None,
        AES_128,
        AES_256
    }
}
