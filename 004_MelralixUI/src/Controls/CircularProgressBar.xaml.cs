/*
 * Draws a ring of equally spaced circles on a canvas and animates it with a dispatcher timer. The
 * animation either rotates the whole canvas or shifts opacities around the ring. The load and
 * size-change handlers rebuild the circles from scratch, and so do changes to CircleCount or
 * CircleSize. The timer is created on load, destroyed on unload and recreated when UpdateInterval
 * changes. Each tick reads AnimationMethod afresh, so switching modes takes effect on the next
 * tick without a restart.
 */
using Melralix.UI.Enumerations;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace Melralix.UI.Controls
{
    /// <summary>
    /// Interaction logic for CircularProgressBar.xaml
    /// </summary>
    public partial class CircularProgressBar : UserControl
    {
        /// <summary>
        /// This property has no change callback: OnAnimationTick reads it on every tick, and any
        /// value other than Marching spins the dial.
        /// </summary>
        public CircularProgressBarAnimationMethods AnimationMethod
        {
            get => (CircularProgressBarAnimationMethods)GetValue(AnimationMethodProperty);
            set => SetValue(AnimationMethodProperty, value);
        }

        /// <summary>
        /// Changing this rebuilds the circles through OnCirclesChanged. At 0, theta becomes
        /// infinity in double arithmetic and both loops run zero times, which leaves an empty
        /// canvas.
        /// </summary>
        public int CircleCount
        {
            get => (int)GetValue(CircleCountProperty);
            set => SetValue(CircleCountProperty, value);
        }

        public float CircleSize
        {
            get => (float)GetValue(CircleSizeProperty);
            set => SetValue(CircleSizeProperty, value);
        }

        /// <summary>
        /// This is the tick period in milliseconds. The timer reads it only when it is created,
        /// which is why the change callback restarts the timer.
        /// </summary>
        public int UpdateInterval
        {
            get => (int)GetValue(UpdateIntervalProperty);
            set => SetValue(UpdateIntervalProperty, value);
        }

        /// <summary>
        /// These are degrees added per tick in Spinning mode. With the defaults, 1.0 degree every
        /// 100 ms makes a full turn in 36 seconds.
        /// </summary>
        public double AngleDelta
        {
            get => (double)GetValue(AngleDeltaProperty);
            set => SetValue(AngleDeltaProperty, value);
        }

        private DispatcherTimer animationTimer;
        /// <summary>
        /// Counts Marching ticks and sets how far the opacity pattern is shifted around the ring.
        /// </summary>
        private int opacityIndex = 0;

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SetupCircles();
            Start();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            Stop();
        }

        /// <summary>
        /// Positions come from ActualWidth and ActualHeight, and the fill comes from Foreground,
        /// both read at rebuild time.
        /// </summary>
        private void SetupCircles()
        {
            // Need to clear previously drawn circles
            CircularProgressBarCanvas.Children.Clear();

            //Creates all circles indicating the loading state of the control
            var theta = 2 * Math.PI / CircleCount;
            for (int i = 0; i < CircleCount; i++)
            {
                var circle = new Ellipse();
                circle.Fill = Foreground;
                circle.Height = CircleSize;
                circle.Width = CircleSize;
                // Opacity fades from 1 at circle 0 in steps of 1/CircleCount: with 8 circles the
                // values are 1, 0.875, ..., 0.125.
                circle.Opacity = 1 - (float)i / CircleCount;
                // Angles start at PI, so circle 0 sits at top centre. At 100x100 with size 20,
                // circle 0 gets left 50+0-10=40 and top 50-50-10=-10. Circle 2, with theta PI/4,
                // gets left -10 and top 40, so indices advance counterclockwise. Circle centres
                // lie on the control's bounding ellipse, so each circle extends half its size past
                // the edge.
                circle.SetValue(Canvas.LeftProperty, (ActualWidth / 2) + (Math.Sin(Math.PI + (i * theta)) * ActualWidth / 2) - CircleSize / 2);
                circle.SetValue(Canvas.TopProperty, (ActualHeight / 2) + (Math.Cos(Math.PI + (i * theta)) * ActualHeight / 2) - CircleSize / 2);
                CircularProgressBarCanvas.Children.Add(circle);
            }
        }

        private void OnAnimationTick(object sender, EventArgs e)
        {
            switch (AnimationMethod)
            {
                case CircularProgressBarAnimationMethods.Marching:
                    IncrementOpacities();
                    break;
                case CircularProgressBarAnimationMethods.Spinning:
                default:
                    //Rotates the entire dial
                    var angle = CanvasRotation.Angle + AngleDelta;
                    // The modulo keeps the angle below 360 for positive deltas: 359.5 + 1 = 360.5
                    // becomes 0.5.
                    CanvasRotation.Angle = (angle) % 360;
                    break;
            }
        }

        /// <summary>
        /// Assumes the canvas holds exactly CircleCount children, which SetupCircles restores on
        /// every rebuild. After the first tick, circle 7 gets index 0 (opacity 1) and circle 0 gets
        /// 0.875, so the brightest circle moves back one index per tick.
        /// </summary>
        private void IncrementOpacities()
        {
            // For each circle changes the opacity to the previous circle's opacity, making it appear as if it is spinning
            opacityIndex++;
            for (int i = 0; i < CircleCount; i++)
            {
                var index = (i + opacityIndex) % CircleCount;
                CircularProgressBarCanvas.Children[i].Opacity = 1 - (float)index / (float)CircleCount;
            }
        }

        private void Start()
        {
            // The guard keeps a repeated Start from creating a second timer and a second Tick
            // subscription.
            if (animationTimer == null)
            {
                // Binding the timer to the control's Dispatcher makes Tick run on the UI thread,
                // where the canvas and its children may be changed.
                animationTimer = new DispatcherTimer(DispatcherPriority.Normal, Dispatcher);
                animationTimer.Interval = new TimeSpan(0, 0, 0, 0, UpdateInterval);
                animationTimer.Tick += OnAnimationTick;
                animationTimer.Start();
            }
        }

        private void Stop()
        {
            if (animationTimer != null)
            {
                animationTimer.Stop();
                // Unsubscribing and clearing the field let the next Start build a fresh timer that
                // uses the current UpdateInterval.
                animationTimer.Tick -= OnAnimationTick;
                animationTimer = null;
            }
        }

        private void Restart()
        {
            // Simple way to restart the animation by calling every time the animation method changes
            // Was needed because changing the speed of the animation by changing the Interval of the DispatchTimer during the animation
            // Results in a weird animation
            // So to get around it  we just restart the animation
            Stop();
            Start();
        }

        private static void OnUpdateIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is CircularProgressBar progressionBar)
            {
                progressionBar.Restart();
            }
        }

        private static void OnCirclesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is CircularProgressBar progressionBar)
            {
                progressionBar.SetupCircles();
            }
        }

        /// <summary>
        /// Rebuilding is needed because circle positions are computed from the actual size only
        /// inside SetupCircles.
        /// </summary>
        private void TheCircularProgressBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetupCircles();
        }

        public CircularProgressBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults: Spinning, 8 circles, size 20, 100 ms interval, 1.0 degree per tick. CircleSize
        /// is registered as float, so values assigned to it must be floats.
        /// </summary>
        public static readonly DependencyProperty AnimationMethodProperty =
            DependencyProperty.Register(nameof(AnimationMethod), typeof(CircularProgressBarAnimationMethods), typeof(CircularProgressBar), new PropertyMetadata(CircularProgressBarAnimationMethods.Spinning));
        public static readonly DependencyProperty CircleCountProperty =
            DependencyProperty.Register(nameof(CircleCount), typeof(int), typeof(CircularProgressBar), new PropertyMetadata(8, OnCirclesChanged));
        public static readonly DependencyProperty CircleSizeProperty =
            DependencyProperty.Register(nameof(CircleSize), typeof(float), typeof(CircularProgressBar), new PropertyMetadata(20f, OnCirclesChanged));
        public static readonly DependencyProperty UpdateIntervalProperty =
            DependencyProperty.Register(nameof(UpdateInterval), typeof(int), typeof(CircularProgressBar), new PropertyMetadata(100, OnUpdateIntervalChanged));
        public static readonly DependencyProperty AngleDeltaProperty =
            DependencyProperty.Register(nameof(AngleDelta), typeof(double), typeof(CircularProgressBar), new PropertyMetadata(1.0));
    }
}
