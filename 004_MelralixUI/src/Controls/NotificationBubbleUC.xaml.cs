/*
 * Code-behind for a user control whose only state is the NotificationCount dependency property,
 * which starts at zero and has no change callback, so nothing in this code reacts when the count
 * changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Melralix.UI.Controls
{
    /// <summary>
    /// Interaction logic for NotificationBubbleUC.xaml
    /// </summary>
    public partial class NotificationBubbleUC : UserControl
    {
        public Int32 NotificationCount
        {
            get => (Int32)GetValue(NotificationCountProperty);
            set => SetValue(NotificationCountProperty, value);
        }

        public static readonly DependencyProperty NotificationCountProperty =
            DependencyProperty.Register(nameof(NotificationCount), typeof(Int32), typeof(NotificationBubbleUC), new PropertyMetadata(default(Int32)));

        public NotificationBubbleUC()
        {
            InitializeComponent();
        }
    }
}
