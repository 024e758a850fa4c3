/*
 * Shows received video, or a status message in its place, depending on CallState, IsJoining and
 * PrivacyEnabled. While loaded it holds a reference on the receive frame manager's Direct3D image,
 * wraps that image's ImageSource in an ImageBrush, and follows the manager's image and frame-size
 * events. Unloaded releases the reference and the events. A change to any of the three properties
 * reruns UpdateDisplay, which sets Background and resizes the control. The base class derives
 * AspectRatio from the resulting Width and Height.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Melralix.Video;
using Melralix.UI.Localization;
using Melralix.UI.Enumerations;

namespace Melralix.UI.Controls
{
    public class VideoDisplayPlayback : VideoDisplay
    {
        public static readonly DependencyProperty PrivacyEnabledProperty = DependencyProperty.Register(nameof(PrivacyEnabled), typeof(bool), typeof(VideoDisplayPlayback), new PropertyMetadata(false, UpdateDisplay));
        public static readonly DependencyProperty IsJoiningProperty = DependencyProperty.Register(nameof(IsJoining), typeof(bool), typeof(VideoDisplayPlayback), new PropertyMetadata(false, UpdateDisplay));
        public static readonly DependencyProperty CallStateProperty = DependencyProperty.Register(nameof(CallState), typeof(CallState), typeof(VideoDisplayPlayback), new PropertyMetadata(CallState.None, UpdateDisplay));

        private ImageBrush videoBrush;
        public bool PrivacyEnabled
        {
            get => (bool)GetValue(PrivacyEnabledProperty);
            set => SetValue(PrivacyEnabledProperty, value);
        }

        public bool IsJoining
        {
            get => (bool)GetValue(IsJoiningProperty);
            set => SetValue(IsJoiningProperty, value);
        }

        public VideoDisplayPlayback()
        {
            SnapsToDevicePixels = true;
            // Starts at the manager's current frame size, so AspectRatio has a value before any
            // frame arrives.
            var size = VideoReceiveFrameManager.Instance.GetSize();
            Width = size.Width;
            Height = size.Height;
            Loaded += VideoDisplayPlayback_Loaded;
            Unloaded += VideoDisplayPlayback_Unloaded;
            SetResourceReference(FrameBackgroundProperty, "ThemeRemoteFrameBackground");
        }

        private void VideoDisplayPlayback_Loaded(object sender, RoutedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                VideoReceiveFrameManager.Instance.Clear();
                // This AddRefD3DImage is paired with RemoveRefD3DImage on Unloaded.
                videoBrush = new ImageBrush(VideoReceiveFrameManager.Instance.AddRefD3DImage().ImageSource);
                // The event args are unused. This call applies the current state now that
                // videoBrush exists.
                UpdateDisplay(this, new DependencyPropertyChangedEventArgs());

                VideoReceiveFrameManager.Instance.ImageSourceChanged += VideoReceiveFrameManager_ImageSourceChanged;
                VideoReceiveFrameManager.Instance.FrameSizeChange += SizeChange;
            }
        }

        private void VideoDisplayPlayback_Unloaded(object sender, RoutedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                VideoReceiveFrameManager.Instance.RemoveRefD3DImage();

                VideoReceiveFrameManager.Instance.ImageSourceChanged -= VideoReceiveFrameManager_ImageSourceChanged;
                VideoReceiveFrameManager.Instance.FrameSizeChange -= SizeChange;
            }
        }

        private void VideoReceiveFrameManager_ImageSourceChanged(DirectXImagePlayback D3DImage)
        {
            // The brush object stays the same and only its source is swapped, so a Background
            // already set to it shows the new image.
            if(videoBrush!=null)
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

        private void SizeChange(int Width, int Height)
        {
            // Frame-size events may arrive off the UI thread, so the call is re-dispatched through
            // DispatcherHelper before Width and Height are set.
            if (DispatcherHelper.IsInvokeRequired)
            {
                DispatcherHelper.Invoke(new Action<int, int>(SizeChange), Width, Height);
            }
            else
            {
                this.Width = Width;
                this.Height = Height;
            }
        }
        

        public CallState CallState
        {
            get => (CallState)GetValue(CallStateProperty);
            set => SetValue(CallStateProperty, value);
        }


        private static void UpdateDisplay(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is VideoDisplayPlayback v)
            {
                // Ended or failed calls show the dark brush and any hold state shows the hold
                // message. Otherwise joining beats privacy, which beats live video. For example,
                // CallState Hold with PrivacyEnabled true shows the hold message.
                switch (v.CallState)
                {
                    case CallState.Ended:
                    case CallState.Failure:
                        // Width and Height are left as they were.
                        v.Background = VideoDisplayPlayback.DefaultCameraBrush;
                        break;
                    case CallState.Hold:
                    case CallState.LocalHold:
                    case CallState.RemoteHold:
                        // Status messages use a fixed 960 by 720 frame, an aspect ratio of 4:3.
                        v.Width = 960;
                        v.Height = 720;
                        v.Background = v.CallIsOnHoldBrush;
                        break;
                    default:
                        if (v.IsJoining)
                        {
                            v.Width = 960;
                            v.Height = 720;
                            var joiningMessage = Localization.Localization.GetString(Names.CallMessgeJoining);
                            v.Background = v.GetVisualBrush(new StatusFrameUC { Text = joiningMessage });
                        }
                        else if (v.PrivacyEnabled)
                        {
                            v.Width = 960;
                            v.Height = 720;
                            v.Background = v.VideoPrivacyEnabledBrush;
                        }
                        else
                        {
                            // Before the control is loaded videoBrush is null, so this branch
                            // leaves no background.
                            VideoReceiveFrameManager.Instance.Clear();
                            var size = VideoReceiveFrameManager.Instance.GetSize();
                            v.Width = size.Width;
                            v.Height = size.Height;
                            v.Background = v.videoBrush;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Posts asynchronously, so it can be called from any thread. The message replaces the
        /// background until the next UpdateDisplay.
        /// </summary>
        private void OnPleaseWaitMessageReceived()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var cameraWait = Localization.Localization.GetString(Names.CameraMessageWait);
                Background = GetVisualBrush(new StatusFrameUC { Text = cameraWait, Icon = IconType.PhoneAndClock });
            }));
        }

        protected override void FrameRateUpdate(object state)
        {
            // BeginInvoke posts the read to the UI thread without waiting for it.
            if (DispatcherHelper.IsInvokeRequired)
            {
                DispatcherHelper.BeginInvoke(new Action<object>(FrameRateUpdate), state);
            }
            else
            {
                FrameRate = VideoReceiveFrameManager.Instance.FrameRate;
            }
        }
    }
}
