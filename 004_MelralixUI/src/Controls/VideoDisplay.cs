/*
 * Abstract base for the video surfaces. It is a Border whose frame colours and thickness follow
 * theme resources, and it draws status messages as brushes. On Loaded it starts a thread-pool
 * timer that calls the subclass's FrameRateUpdate, resets FrameRate and begins tracking
 * AspectRatio from the explicit Width and Height. Unloaded disposes the timer and stops the
 * tracking. Subclasses set Background to one of the protected brushes depending on their state.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using Melralix.UI.Localization;
using Melralix.UI.Enumerations;

namespace Melralix.UI.Controls
{
    public abstract class VideoDisplay : Border
    {
        public static readonly DependencyProperty AspectRatioProperty = DependencyProperty.Register(nameof(AspectRatio), typeof(double), typeof(VideoDisplay), new PropertyMetadata(0.0));
        public static readonly DependencyProperty FrameRateProperty = DependencyProperty.Register(nameof(FrameRate), typeof(int), typeof(VideoDisplay), new PropertyMetadata(StartingFrameRate));

        public static readonly DependencyProperty FrameForegroundProperty = DependencyProperty.Register(nameof(FrameForeground), typeof(Brush), typeof(VideoDisplay), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty FrameBackgroundProperty = DependencyProperty.Register(nameof(FrameBackground), typeof(Brush), typeof(VideoDisplay), new PropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty FrameBorderThicknessProperty = DependencyProperty.Register(nameof(FrameBorderThickness), typeof(Thickness), typeof(VideoDisplay), new PropertyMetadata(new Thickness()));
        /// <summary>
        /// Created on Loaded and disposed on Unloaded, so it exists only while the control is
        /// loaded.
        /// </summary>
        private Timer frameRateUpdateTimer;

        private const int StartingFrameRate = 33;

        /// <summary>
        /// The timer calls this on a thread-pool thread, so implementations marshal to the
        /// dispatcher before touching dependency properties.
        /// </summary>
        protected abstract void FrameRateUpdate(object state);

        public VideoDisplay()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;

            // Resource references follow theme switches at run time.
            SetResourceReference(FrameForegroundProperty, "ThemeStatusFrameForeground");
            SetResourceReference(FrameBackgroundProperty, "ThemeRemoteFrameBackground");
            SetResourceReference(FrameBorderThicknessProperty, "ThemeStatusFrameBorderThickness");

            // Binding the Border's own brush and thickness to these properties makes the border
            // share its colour with the status frames.
            SetBinding(Border.BorderBrushProperty, new Binding(nameof(FrameForeground)) { Source = this });
            SetBinding(Border.BorderThicknessProperty, new Binding(nameof(FrameBorderThickness)) { Source = this });
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The first tick comes after five seconds, and later ticks come every 500
            // milliseconds.
            frameRateUpdateTimer = new Timer(FrameRateUpdate, null, 5000, 500);
            FrameRate = StartingFrameRate;

            SizeChanged += VideoDisplay_SizeChanged;
            // Called once directly so that AspectRatio is set before any size change happens.
            VideoDisplay_SizeChanged(null, null);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            frameRateUpdateTimer.Dispose();
            frameRateUpdateTimer = null;

            SizeChanged -= VideoDisplay_SizeChanged;
        }

        private void VideoDisplay_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Uses the explicit Width and Height, which the subclasses set from frame sizes, not
            // the laid-out size. For example, 960 by 720 gives 1.333.
            AspectRatio = Width / Height;
        }

        public double AspectRatio
        {
            get => (double)GetValue(AspectRatioProperty);
            set => SetValue(AspectRatioProperty, value);
        }

        public int FrameRate
        {
            get => (int)GetValue(FrameRateProperty);
            set => SetValue(FrameRateProperty, value);
        }

        public Brush FrameForeground
        {
            get => (Brush)GetValue(FrameForegroundProperty);
            set => SetValue(FrameForegroundProperty, value);
        }

        public Brush FrameBackground
        {
            get => (Brush)GetValue(FrameBackgroundProperty);
            set => SetValue(FrameBackgroundProperty, value);
        }

        public Thickness FrameBorderThickness
        {
            get => (Thickness)GetValue(FrameBorderThicknessProperty);
            set => SetValue(FrameBorderThicknessProperty, value);
        }

        /// <summary>
        /// Each read builds a fresh StatusFrameUC and brush, and takes the message text from the
        /// localization table at that moment.
        /// </summary>
        protected Brush VideoPrivacyEnabledBrush
        {
            get
            {
                var videoPrivacyEnabled = Localization.Localization.GetString(Names.CameraMessagePrivacy);
                return GetVisualBrush(new StatusFrameUC { Text = videoPrivacyEnabled, Icon = IconType.CameraOff });
            }
        }

        protected Brush CallIsOnHoldBrush
        {
            get
            {
                var callOnHold = Localization.Localization.GetString(Names.CallMessageHold);
                return GetVisualBrush(new StatusFrameUC { Text = callOnHold, Icon = IconType.PhoneAndClock });
            }
        }

        protected Brush WaitingForVideoBrush => GetVisualBrush(new StatusFrameUC { Text = Localization.Localization.GetString(Names.CameraMessageWaiting) });

        /// <summary>
        /// The three camera-error brushes look the same: an error icon with no text.
        /// </summary>
        protected Brush NoCameraVideoBrush => GetVisualBrush(new StatusFrameUC { Icon = IconType.CameraError });

        protected Brush CameraInUseBrush => GetVisualBrush(new StatusFrameUC { Icon = IconType.CameraError });

        protected Brush NoCameraFoundBrush => GetVisualBrush(new StatusFrameUC { Icon = IconType.CameraError });

        protected Brush InitializingCameraBrush => GetVisualBrush(new StatusFrameUC { Text = Localization.Localization.GetString(Names.CameraMessageInitializing) });

        /// <summary>
        /// Static and unbound: a 1 by 1 rectangle filled from "DarkBackgroundBrush", which the
        /// brush stretches to fill the area. Without a running Application the fill is null.
        /// </summary>
        protected static Brush DefaultCameraBrush
        {
            get
            {
                var dark = Application.Current?.Resources["DarkBackgroundBrush"] as Brush;
                return new VisualBrush { Visual = new Rectangle { Width = 1, Height = 1, Fill = dark } };
            }
        }

        protected VisualBrush GetVisualBrush(StatusFrameUC frame)
        {
            // The frame's colours are bound to this control, so a theme change recolours brushes
            // that are already on screen.
            frame.SetBinding(Control.BackgroundProperty, new Binding(nameof(FrameBackground)) { Source = this });
            frame.SetBinding(Control.ForegroundProperty, new Binding(nameof(FrameForeground)) { Source = this });
            return new VisualBrush(frame) { Stretch = Stretch.UniformToFill };
        }
    }
}
