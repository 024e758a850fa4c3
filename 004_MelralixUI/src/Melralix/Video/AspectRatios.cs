/*
 * Names five video aspect-ratio choices, the last being Other.
 */
namespace Melralix.Video
{
    public enum AspectRatios
    {
        CIF,
        Standard,
        SIF,
        Wide,
        Other
    }
}
