/*
 * Pixel layouts of frames. RGBA takes the same value as I420 rather than a distinct one.
 */
namespace Melralix.Video
{
    public enum ColorSpace
    {
        COLORSPACE_I420,
        COLORSPACE_NV12,
        YUV,
        I420 = COLORSPACE_I420,
        NV12 = COLORSPACE_NV12,
        RGBA = COLORSPACE_I420

    } ;
}
