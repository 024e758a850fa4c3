/*
 * Holds a raw video frame as an unmanaged buffer with its width, height and format, and builds
 * stock frames. The static constructor makes solid black I420 frames at 4:3 and 16:9 sizes.
 * GetFrameData loads an image and copies it as 32-bit pixels. It then hands them to ConvertToI420,
 * which computes YUV per pixel and averages chroma over small neighbourhoods through Average.
 */
using Melralix.Audio;
using Melralix.Devices;
using Melralix.Video;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Melralix.Video
{
    public class FrameData
    {
        public enum FrameType
        {
            Default,
            CameraInUse,
            NoCameraFound,
            InitializingCamera,
            Black
        }

        public static FrameData CameraInUse;
        public static FrameData NoCameraFound;
        public static FrameData InitializingCamera;
        public static FrameData Black;
        public static FrameData BlackWide;

        public IntPtr Frame;
        public int Width;
        public int Height;
        public VideoFormat Format;

        static FrameData()
        {

            Black = GenerateFrame(640, 480, 0, 128);
            BlackWide = GenerateFrame(640, 360, 0, 128);
        }

        /// <summary>
        /// The buffer is laid out as planar I420. For 640x480, count is 307,200 luma bytes and
        /// length is 460,800. The last 153,600 bytes hold both chroma planes, so uvColor sets U and
        /// V alike. A chroma value of 128 means no colour, which makes a zero luma frame black.
        /// </summary>
        private static FrameData GenerateFrame(int width, int height, byte yColor, byte uvColor)
        {
            FrameData data = new FrameData();
            data.Width = width;
            data.Height = height;

            int count = data.Width * data.Height;
            int length = count + (count / 2);
            data.Frame = Marshal.AllocHGlobal(length);
            data.Format = VideoFormat.I420;
            for (int i = 0; i < count; i++)
            {
                Marshal.WriteByte(data.Frame, i, yColor);
            }

            for (int i = count; i < length; i++)
            {
                Marshal.WriteByte(data.Frame, i, uvColor);
            }

            return data;
        }
        private static FrameData GetFrameData(string URL)
        {
            FrameData data = new FrameData();
            var src = new BitmapImage(new Uri(URL));
            data.Width = src.PixelWidth;
            data.Height = src.PixelHeight;
            data.Format = VideoFormat.I420;
            // Assumes four bytes per pixel. The stride passed to CopyPixels is Width*4, so the
            // whole image fills exactly length bytes.
            int length = data.Width * data.Height * 4;
            var pixelData = Marshal.AllocHGlobal(length);
            src.CopyPixels(new Int32Rect(0, 0, data.Width, data.Height), pixelData, length, data.Width * 4);

            data.Frame = ConvertToI420(pixelData, data.Width, data.Height);
            // The 32-bit copy is only an input to the conversion, which allocates and returns its
            // own I420 buffer.
            Marshal.FreeHGlobal(pixelData);
            return data;
        }

        private static IntPtr ConvertToI420(IntPtr PixelData, int Width, int Height)
        {
            int pixelCount = Width * Height;
            YUV[] pixels = new YUV[pixelCount];
            for (int Y = 0; Y < Height; Y++)
            {
                for (int X = 0; X < Width; X++)
                {
                    // Reads source column Width-X-1, so the output is mirrored left to right. The
                    // four bytes of each pixel are taken in B, G, R, A order.
                    int Offset = ((Width - X - 1) + (Y * Width)) * 4;
                    int Index = X + (Y * Width);
                    var B = Marshal.ReadByte(PixelData, Offset);
                    var G = Marshal.ReadByte(PixelData, Offset + 1);
                    var R = Marshal.ReadByte(PixelData, Offset + 2);
                    var A = Marshal.ReadByte(PixelData, Offset + 3);

                    // Integer BT.601 conversion to studio-range YUV. For white (255, 255, 255), Y
                    // = (56228 >> 8) + 16 = 235, and U and V both come out as 128.
                    pixels[Index].Y = ((66 * R + 129 * G + 25 * B + 128) >> 8) + 16;
                    pixels[Index].U = ((-38 * R - 74 * G + 112 * B + 128) >> 8) + 128;
                    pixels[Index].V = ((112 * R - 94 * G - 18 * B + 128) >> 8) + 128;
                }
            }

            // One full-size Y plane plus two quarter-size chroma planes.
            IntPtr IYUV = Marshal.AllocHGlobal(pixelCount + (pixelCount / 2));

            for (int Index = 0; Index < pixelCount; Index++)
            {
                Marshal.WriteByte(IYUV, Index, (byte)pixels[Index].Y);
            }

            int UOffset = pixelCount;
            // The U plane starts after the Y plane, and the V plane after the quarter-size U
            // plane. For 640x480 these offsets are 307,200 and 384,000.
            int VOffset = UOffset + pixelCount / 4;


            for (int Index = 0; Index < pixelCount / 4; Index++)
            {
                // Each chroma index stands for one 2x2 block. With width 640, index 321 is block
                // column 1, row 1, so the window centres on full-resolution pixel (2, 2). Width
                // and height are expected to be even.
                var average = Average(pixels, Index % (Width / 2) * 2, Index / (Width / 2) * 2, Width, Height);
                Marshal.WriteByte(IYUV, UOffset + Index, (byte)average.U);
                Marshal.WriteByte(IYUV, VOffset + Index, (byte)average.V);
            }


            return IYUV;
        }

        private struct YUV
        {
            public int Y;
            public int U;
            public int V;
        }

        private static YUV Average(YUV[] Data, int X, int Y, int Width, int Height)
        {
            // The window is the 3x3 area around (X, Y), cut off at the image edges. Corner (0, 0)
            // therefore averages 4 samples, while an interior pixel averages 9.
            var MinX = (X - 1).Clamp(0, Width - 1);
            var MinY = (Y - 1).Clamp(0, Height - 1);
            var MaxX = (X + 1).Clamp(0, Width - 1);
            var MaxY = (Y + 1).Clamp(0, Height - 1);
            int count = 0;
            int USum = 0;
            int VSum = 0;

            for (int y = MinY; y <= MaxY; y++)
            {
                for (int x = MinX; x <= MaxX; x++)
                {
                    count++;
                    USum += Data[(y * Width) + x].U;
                    VSum += Data[(y * Width) + x].V;
                }
            }

            // Y carries the sample count here; the caller reads only U and V.
            return new YUV()
            {
                Y = count,
                U = USum / count,
                V = VSum / count
            };
        }
    }
}
