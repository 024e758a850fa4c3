/*
 * Two values, Directory1 and Directory2, numbered 1 and 2 explicitly.
 */
namespace Melralix.UI.Enumerations
{
    public enum Directories
    {
        Directory1 = 1,
        Directory2 = 2,
    }
}
