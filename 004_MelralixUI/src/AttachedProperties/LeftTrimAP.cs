/*
 * Trims a TextBlock's text from the left so it fits the block's current width, and puts "..."
 * where leading characters were dropped. Setting FullString on a loaded TextBlock trims at once,
 * while on an unloaded one the trim waits for Loaded. The fit is found by measuring an off-screen
 * copy of the text.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melralix.UI.AttachedProperties
{
    public static class LeftTrimAP
    {
        public static readonly DependencyProperty FullStringProperty;

        public static void SetFullString(UIElement element, string value) => element.SetValue(FullStringProperty, value);
        
        public static string GetFullString(UIElement element) => element.GetValue(FullStringProperty) as string;

        static LeftTrimAP()
        {
            FullStringProperty = DependencyProperty.RegisterAttached("FullString", typeof(string), typeof(LeftTrimAP), new PropertyMetadata("", OnFullStringChanged));
        }

        private static void OnFullStringChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (obj is TextBlock txtBlock)
            {
                // Before layout the block has no width to trim to: trim once it is loaded.
                if (!txtBlock.IsLoaded)
                {
                    txtBlock.Loaded -= TextBlock_Loaded;
                    txtBlock.Loaded += TextBlock_Loaded;
                    return;
                }
                // A detached copy with the same font size and family is measured, so the visible
                // block's text changes only once, at the end.
                var tb = new TextBlock
                {
                    FontSize = txtBlock.FontSize,
                    FontFamily = txtBlock.FontFamily,
                    Text = e.NewValue as string
                };
                UpdateSize(tb);
                // Each pass drops one more character after the ellipsis: "abcdef" becomes
                // "...bcdef", then "...cdef", until it fits. Once only "..." is left the loop
                // ends, even if that is still too wide.
                while (tb.ActualWidth > txtBlock.ActualWidth && tb.Text != "...")
                {
                    // A full string that already starts with "..." has those dots taken as the
                    // ellipsis.
                    var withoutEllipsis = tb.Text.StartsWith("...") ? tb.Text.Substring(3) : tb.Text;
                    tb.Text = "..." + withoutEllipsis.Substring(1);
                    UpdateSize(tb);
                }
                txtBlock.Text = tb.Text;
            }
        }

        private static void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            TextBlock txtBlock = (TextBlock)sender;
            txtBlock.Loaded -= TextBlock_Loaded;
            // Replays the change with the stored value, now that the block has a width.
            OnFullStringChanged(txtBlock, new DependencyPropertyChangedEventArgs(FullStringProperty, "", GetFullString(txtBlock)));
        }

        private static void UpdateSize(TextBlock block)
        {
            // Measuring with unlimited space and then arranging at the desired size sets
            // ActualWidth on a block that belongs to no layout.
            block.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            block.Arrange(new Rect(block.DesiredSize));
        }
    }
}
