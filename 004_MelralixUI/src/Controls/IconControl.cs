/*
 * A non-focusable control whose whole look is a ControlTemplate picked by its IconType. Changing
 * IconType looks up a template in the application resources under the icon name plus "IconCT" and
 * assigns it, so each icon's drawing lives in those resources. Midground and OutlineThickness are
 * plain dependency properties with transparent and zero defaults, and nothing here reads them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using Melralix.UI.AutomationPeers;
using Melralix.UI.Enumerations;

namespace Melralix.UI.Controls
{
    public class IconControl : Control
    {
        public static readonly DependencyProperty IconTypeProperty;
        public static readonly DependencyProperty MidgroundProperty;
        public static readonly DependencyProperty OutlineThicknessProperty;

        public IconType IconType
        {
            get => (IconType)GetValue(IconTypeProperty);
            set => SetValue(IconTypeProperty, value);
        }

        public Brush Midground
        {
            get => (Brush)GetValue(MidgroundProperty);
            set => SetValue(MidgroundProperty, value);
        }

        public double OutlineThickness
        {
            get => (double)GetValue(OutlineThicknessProperty);
            set => SetValue(OutlineThicknessProperty, value);
        }

        static IconControl()
        {
            IconTypeProperty = DependencyProperty.Register(nameof(IconType), typeof(IconType), typeof(IconControl), new PropertyMetadata(IconType.None, OnIconTypeChanged));
            MidgroundProperty = DependencyProperty.Register(nameof(Midground), typeof(Brush), typeof(IconControl), new PropertyMetadata(Brushes.Transparent));
            OutlineThicknessProperty = DependencyProperty.Register(nameof(OutlineThickness), typeof(double), typeof(IconControl), new PropertyMetadata(0.0));

            // Points default style lookup at IconControl and makes icons non-focusable unless that
            // is set otherwise.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IconControl), new FrameworkPropertyMetadata(typeof(IconControl)));
            FocusableProperty.OverrideMetadata(typeof(IconControl), new FrameworkPropertyMetadata(false));
        }

        private static void OnIconTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is IconControl c)
            {
                // For IconType.CameraError the key is "CameraErrorIconCT". The callback runs only
                // on a change, so the default None assigns no template.
                c.Template = (ControlTemplate)Application.Current.Resources[c.IconType + "IconCT"];
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer() => new IconControlAutomationPeer(this);
    }
}
