/*
 * Shows the local camera preview, mirrored by default, or a status brush in its place. While
 * loaded it holds a reference on the capture frame manager's Direct3D image and listens for image,
 * frame-size, frame-type and privacy events, each marshalled to the dispatcher. Two fields carry
 * state between these events: the last frame type and whether privacy is on. Privacy wins, so
 * while it is on, frame-type changes are recorded but not shown, and turning it off redraws the
 * recorded type.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Melralix.Devices;
using Melralix.Video;
using static Melralix.Video.FrameData;
using Melralix.Settings;
using Melralix.UI.Enumerations;
using Melralix.UI.Localization;

namespace Melralix.UI.Controls
{
    public class VideoScaledDisplayCapture : VideoDisplay
    {
        public static readonly DependencyProperty HorizontalFlipProperty = DependencyProperty.Register(nameof(HorizontalFlip), typeof(bool), typeof(VideoScaledDisplayCapture), new PropertyMetadata(true, HorizontalFlipPropertyEvent));
        /// <summary>
        /// Has no change callback, so a new value shows only at the next background change, where
        /// it picks a message brush or the plain dark brush.
        /// </summary>
        public static readonly DependencyProperty ShowCameraMessagesProperty = DependencyProperty.Register(nameof(ShowCameraMessages), typeof(bool), typeof(VideoScaledDisplayCapture), new PropertyMetadata(true));

        private bool videoPrivacyEnabled = false;
        private FrameType currentFrameType;
        private ImageBrush videoBrush;

        public VideoScaledDisplayCapture()
        {
            var size = VideoCaptureFrameManager.Instance.GetSize();
            Width = size.Width;
            Height = size.Height;
            Loaded += VideoScaledDisplayCapture_Loaded;
            Unloaded += VideoScaledDisplayCapture_Unloaded;

            SetResourceReference(FrameBackgroundProperty, "ThemeStatusFrameBackground");
            currentFrameType = FrameType.Default;
        }

        private void VideoScaledDisplayCapture_Loaded(object sender, RoutedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                videoBrush = new ImageBrush(VideoCaptureFrameManager.Instance.AddRefD3DImage().ImageSource);
                if (HorizontalFlip)
                {
                    // A scale of -1 around the brush centre (0.5, 0.5) mirrors the image left to
                    // right within the same area.
                    videoBrush.RelativeTransform = new ScaleTransform(-1, 1, 0.5, 0.5);
                }

                VideoCaptureFrameManager.Instance.ImageSourceChanged += Instance_ImageSourceChanged;
                VideoCaptureFrameManager.Instance.FrameSizeChange += FrameResize;
                VideoCaptureManager.Instance.ShowFrameType += CameraStateChanged;
                VideoCaptureManager.Instance.AnnounceVideoPrivacy += OnVideoPrivacyChanged;
                VideoCaptureManager.Instance.RequestFrame();
                // Applies the saved privacy setting. With privacy off this calls
                // SetBackground(Default) and shows the video brush, because no frame type has been
                // received yet.
                OnVideoPrivacyChanged(LocalSettings.Settings.VideoPrivacy);
            }
        }

        private void VideoScaledDisplayCapture_Unloaded(object sender, RoutedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                VideoCaptureFrameManager.Instance.RemoveRefD3DImage();

                VideoCaptureFrameManager.Instance.ImageSourceChanged -= Instance_ImageSourceChanged;
                VideoCaptureFrameManager.Instance.FrameSizeChange -= FrameResize;
                VideoCaptureManager.Instance.ShowFrameType -= CameraStateChanged;
                VideoCaptureManager.Instance.AnnounceVideoPrivacy -= OnVideoPrivacyChanged;
            }
        }

        private void CameraStateChanged(FrameType frameType)
        {
            if (this.Dispatcher.CheckAccess())
            {
                // Repeated reports of the same type are ignored. Because the field starts at
                // Default, a first Default report changes nothing.
                if (frameType != currentFrameType)
                {
                    currentFrameType = frameType;
                    // With privacy on the type is only stored, and SetBackground uses it once
                    // privacy goes off.
                    if (videoPrivacyEnabled == false)
                        SetBackground(frameType);
                }
                
            }
            else
            {
                this.Dispatcher.BeginInvoke(new Action<FrameType>(CameraStateChanged), frameType);
            }
        }

        private void SetBackground(FrameType frameType)
        {
            switch (frameType)
            {
                case FrameType.Default:
                    Background = videoBrush;
                    break;
                case FrameType.Black:
                    Background = VideoScaledDisplayCapture.DefaultCameraBrush;
                    break;
                case FrameType.CameraInUse:
                    Background = ShowCameraMessages ? CameraInUseBrush : VideoScaledDisplayCapture.DefaultCameraBrush;
                    break;
                case FrameType.InitializingCamera:
                    Background = ShowCameraMessages ? InitializingCameraBrush : VideoScaledDisplayCapture.DefaultCameraBrush;
                    break;
                case FrameType.NoCameraFound:
                    Background = ShowCameraMessages ? NoCameraFoundBrush : VideoScaledDisplayCapture.DefaultCameraBrush;
                    break;
                // Other frame types keep the current background.
                default:
                    break;
            }
           
        }

        private void Instance_ImageSourceChanged(DirectXImagePlayback D3DImage)
        {
            if (videoBrush != null)
            {
                if (D3DImage != null)
                {
                    videoBrush.ImageSource = D3DImage.ImageSource;
                }
                else
                {
                    videoBrush.ImageSource = null;
                }
            }
        }

        private void OnVideoPrivacyChanged(bool isEnabled)
        {
            if (this.Dispatcher.CheckAccess())
            {
                videoPrivacyEnabled = isEnabled;
                if (isEnabled)
                {
                    // Without messages, privacy shows the same dark brush as a black frame.
                    Background = ShowCameraMessages ? VideoPrivacyEnabledBrush : VideoScaledDisplayCapture.DefaultCameraBrush;

                }
                else
                {
                    SetBackground(currentFrameType);
                }
            }
            else
            {
                this.Dispatcher.BeginInvoke(new Action<bool>(OnVideoPrivacyChanged), isEnabled);
            }
        }

        public bool HorizontalFlip
        {
            get => (bool)GetValue(HorizontalFlipProperty);
            set => SetValue(HorizontalFlipProperty, value);
        }

        public bool ShowCameraMessages
        {
            get => (bool)GetValue(ShowCameraMessagesProperty);
            set => SetValue(ShowCameraMessagesProperty, value);
        }

        public bool IsVideoPrivacyEnabled
        {
            get => false;
        }

        private static void HorizontalFlipPropertyEvent(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Before load there is no brush yet, and the Loaded handler applies the flip when it
            // creates one.
            if (d is VideoScaledDisplayCapture v && v.videoBrush != null)
            {
                if ((bool)e.NewValue)
                {
                    v.videoBrush.RelativeTransform = new ScaleTransform(-1, 1, 0.5, 0.5);
                }
                else
                {
                    v.videoBrush.RelativeTransform = new ScaleTransform(1, 1, 0.5, 0.5);
                }
            }
        }

        private void FrameResize(int width, int height)
        {
            if (this.Dispatcher.CheckAccess())
            {
                Width = width;
                Height = height;
            } else
            {
                // Dispatcher.Invoke waits until the size is applied on the UI thread.
                this.Dispatcher.Invoke(new Action<int, int>(FrameResize), width, height);
            }
        }
        
        protected override void FrameRateUpdate(object state)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action<object>(FrameRateUpdate), state);
            }
            else
            {
                var camera = VideoCaptureManager.Instance.CaptureDevice;
                // Only a filming camera reports a measured rate; any other state shows 30.
                if (camera != null && camera.CurrentState == CameraStates.Filming)
                {
                    FrameRate = VideoCaptureFrameManager.Instance.FrameRate;
                }
                else
                {
                    FrameRate = 30;
                }
            }
        }
    }
}
