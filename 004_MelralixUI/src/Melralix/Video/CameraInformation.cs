using Melralix.Devices;
using Melralix.Settings;
using System;
using System.Linq;

namespace Melralix.Video
{
    public class CameraCapability
    {
        public long FrameRate { get; internal set; }
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public AspectRatios AspectRatio { get; internal set; }
        public int NativeWidth { get; internal set; }
    }

    public class CameraInformation
    {
        public static VideoFormat[] SupportedRawFormats =
        {
            VideoFormat.I420,
            VideoFormat.NV21,
            VideoFormat.NV12,
            VideoFormat.YUY2,
            VideoFormat.YV12,
            VideoFormat.UYVY,
        };

        const double AR_CIF = 1.2222;
        const double AR_4x3 = 1.3333;
        const double AR_SIF = 1.4667;
        const double AR_16x9 = 1.7778;

        public CameraInformation(Camera camera)
        {
            Device = camera;
            this.Name = camera?.Name;
        }

        public Camera Device { get; private set; }
        public string Name { get; private set; }

        public static bool IsAttributeSupported(CameraAttributes attr)
        {
            return IsAttributeSupported(attr, false);
        }

        internal static bool IsAttributeSupported(CameraAttributes attr, bool includeAllValues)
        {
            // Make sure this framerate is okay
            if (attr.FrameRate < 15) return false;

            // Lines come first - Max res for line count has to be bigger than the pixel count because of the widescreen FOV differences
            if (!includeAllValues && attr.Height > Melralix.Settings.LocalSettings.Settings.MaxCaptureLines) return false;

            int TotalPixels = attr.Width * attr.Height;
            // Limit to 1280x720 as max
            if (!includeAllValues && TotalPixels > (1280 * 720)) return false;

            if (!includeAllValues && (attr.FrameRate < CaptureSizeBand.MIN_FRAME_RATE || attr.FrameRate > CaptureSizeBand.MAX_FRAME_RATE)) return false;

            // Check the video format
            if (attr.VideoFormat == VideoFormat.H264) return true;

            // Finally see if the format is in the supported raw format list
            if (SupportedRawFormats.Contains(attr.VideoFormat) == true) return true;

            // Darn. We don't have a choice - just return false now
            return false;
        }

        public CameraCapability GetBestCapability(AspectRatios aspectRatio, bool includeAllValues = false)
        {
            
            return Device.Attributes
                .Select(attr => new { attr, minWidth = GetWidthForAspectRatio(aspectRatio, attr.Height) })               // Narrow things down to at least this width
                .Where(c => c.attr.Width >= c.minWidth && IsAttributeSupported(c.attr, includeAllValues))   // Filter
                .Select(c => new { c, ar = GetAspectRatio(c.attr.Width, c.attr.Height) })                   // Take the attribute info and compute the aspect ratio from the native width and height
                .Select(c => new CameraCapability()                                                         // Convert it to a capablity
                {
                    AspectRatio = c.ar,
                    Height = c.c.attr.Height,
                    FrameRate = c.c.attr.FrameRate,
                    Width = c.c.minWidth,
                    NativeWidth = c.c.attr.Width                                                            // Keep this so we can tell if we're cropping out of the native frame
                })                
                .OrderByDescending(x => x.FrameRate)                                                      // Order by framerate
                .ThenByDescending(x => x.Width)                                                             // Then pick the widest
                .ThenBy(x => x.NativeWidth - x.Width)                                                       // Then keep the leftover width as compact as possible
                .FirstOrDefault();      
                
        }

        internal static int GetWidthForAspectRatio(AspectRatios ar, int height)
        {
            int width;
            switch (ar)
            {
                case AspectRatios.CIF:
                    width = (int)Math.Round(height * AR_CIF);
                    break;

                case AspectRatios.Standard:
                default:
                    width = (int)Math.Round(height * AR_4x3);
                    break;

                case AspectRatios.SIF:
                    width = (int)Math.Round(height * AR_SIF);
                    break;

                case AspectRatios.Wide:
                    width = (int)Math.Round(height * AR_16x9);
                    break;
            }
            
            // Trim the width to a multiple of 8 - this is what the driver will output
            return width & 0xFFF8;
        }

        internal static AspectRatios GetAspectRatio(int width, int height)
        {
            double ar = Math.Round(width / (double)height, 1);
            if (ar == Math.Round(AR_16x9, 1))
            {
                return AspectRatios.Wide;
            }
            else if (ar == Math.Round(AR_4x3, 1))
            {
                return AspectRatios.Standard;
            }
            else if (ar == Math.Round(AR_CIF, 1))
            {
                return AspectRatios.CIF;
            }
            else if (ar == Math.Round(AR_SIF, 1))
            {
                return AspectRatios.SIF;
            }
            return AspectRatios.Other;
        }

        internal static int GetWidthFromHeight(int height)
        {
            if (LocalSettings.Settings.CaptureWidescreen)
                return (int)Math.Round((height * AR_16x9), 0);
            else
                return (int)Math.Round((height * AR_4x3), 0);
        }

        internal static int GetHeightFromWidth(int width)
        {
            if (LocalSettings.Settings.CaptureWidescreen)
                return (int)Math.Round((width / AR_16x9), 0);
            else
                return (int)Math.Round((width / AR_4x3), 0);
        }
    }
}
