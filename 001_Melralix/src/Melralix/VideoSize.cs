/*
 * Video frame dimensions as plain width and height integers.
 */
namespace Melralix
{
    public struct VideoSize
    {
        public int Width;
        public int Height;
    }
}
