/*
 * Two animation styles, Spinning and Marching, numbered implicitly from zero.
 */
namespace Melralix.UI.Enumerations
{
    public enum CircularProgressBarAnimationMethods
    {
        Spinning,
        Marching,
    }
}
