namespace Melralix.Video
{
    public enum ColorSpace
    {
        COLORSPACE_I420,
        COLORSPACE_NV12

    } ;
}
