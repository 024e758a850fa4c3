/*
 * Describes one camera for one aspect ratio in the device list. It holds the camera's name and
 * device plus the best width, height and frame rate found for that aspect, and raises every change
 * to bound views.
 */
using Melralix.Devices;
using Melralix.UI.Views;
using Melralix.Video;

namespace Melralix.UI.ViewModels.Settings.Devices
{
    public class CameraInformationVM : BaseVM
    {
        #region Backing fields

        string _name;
        int _width;
        int _height;
        long _frameRate;
        bool _isSupported;
        Camera _device;
        #endregion Backing fields

        #region public properties

        public string Name { get { return _name; } set { SetProperty(ref _name, value); } }
        public int Width { get { return _width; } set { SetProperty(ref _width, value); } }
        public int Height { get { return _height; } set { SetProperty(ref _height, value); } }
        public long FrameRate { get { return _frameRate; } set { SetProperty(ref _frameRate, value); } }
        /// <summary>
        /// False means the camera has no capability for this aspect, so its size and frame rate
        /// stay at zero.
        /// </summary>
        public bool IsSupported { get { return _isSupported; } set { SetProperty(ref _isSupported, value); } }
        public Camera Device { get { return _device; } set { SetProperty(ref _device, value); } }
        /// <summary>
        /// The name is what text-based displays of this item show.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        #endregion public properties
    }
}
