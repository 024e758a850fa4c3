/*
 * Code-behind for a user control that exposes Text and Icon dependency properties, defaulting to
 * an empty string and IconType.None. Neither property has a change callback, and the constructor
 * only loads the component, so nothing in this code reacts when they change.
 */
using Melralix.UI.Enumerations;
using System.Windows;
using System.Windows.Controls;

namespace Melralix.UI.Controls
{
    public partial class StatusFrameUC : UserControl
    {
        public StatusFrameUC()
        {
            InitializeComponent();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public IconType Icon
        {
            get => (IconType)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(nameof(Text), typeof(string), typeof(StatusFrameUC), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(nameof(Icon), typeof(IconType), typeof(StatusFrameUC), new PropertyMetadata(IconType.None));
    }
}
