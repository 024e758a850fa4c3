/*
 * Icon kinds; IconControl looks up a template named after each one.
 */
namespace Melralix.UI.Enumerations
{
    public enum IconType
    {
        None,
        AppLogo,
        CameraError,
        CameraOff,
        EvroTixFullLogo,
        PhoneAndClock,
    }
}
