/*
 * Makes one element per window take keyboard focus whenever a key is pressed in that window
 * outside a TextBox. Setting StealsFocusOnWindowKeydown to true stores the element as the window's
 * focus thief and hooks the window's KeyDown. Setting it back to false unhooks only if that
 * element is still the thief. Elements that are not yet in a window defer this to Loaded. Each
 * window holds one thief, so the last element set to true wins.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melralix.UI.AttachedProperties
{
    public static class UIElementAP
    {
        public static readonly DependencyProperty StealsFocusOnWindowKeydownProperty = DependencyProperty.RegisterAttached("StealsFocusOnWindowKeydown", typeof(bool), typeof(UIElementAP), new PropertyMetadata(false, OnStealsFocusOnWindowKeydown_Changed));
        /// <summary>
        /// Stored on the Window rather than on the element, so the shared KeyDown handler can find
        /// its target from the sender.
        /// </summary>
        private static readonly DependencyProperty FocusThiefProperty = DependencyProperty.RegisterAttached("FocusThief", typeof(UIElement), typeof(UIElementAP), new PropertyMetadata(null));

        private static UIElement GetFocusThief(Window window)
        {
            return (UIElement)window.GetValue(FocusThiefProperty);
        }

        public static bool GetStealsFocusOnWindowKeydown(UIElement obj)
        {
            return (bool)obj.GetValue(StealsFocusOnWindowKeydownProperty);
        }

        public static void SetStealsFocusOnWindowKeydown(UIElement obj, bool value)
        {
            obj.SetValue(StealsFocusOnWindowKeydownProperty, value);
        }

        private static void OnStealsFocusOnWindowKeydown_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            Window window = Window.GetWindow(sender);
            UIElement element = sender as UIElement;
            if (element != null && window != null)
            {
                if (e.NewValue is bool && (bool)e.NewValue == true)
                {
                    SetFocusThief(window, element);
                    // Removing before adding keeps a single subscription when several elements, or
                    // the same one twice, are set to true.
                    window.KeyDown -= window_KeyDown;
                    window.KeyDown += window_KeyDown;
                }
                else if (GetFocusThief(window) == element)
                {
                    SetFocusThief(window, null);
                    window.KeyDown -= window_KeyDown;
                }
            }
            else if (sender is FrameworkElement frameworkElement && e.NewValue is bool && (bool)e.NewValue == true)
            {
                // Not in a window yet: the thief is set once the element is loaded into one.
                frameworkElement.Loaded -= Element_Loaded;
                frameworkElement.Loaded += Element_Loaded;
            }
        }

        private static void Element_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)sender;
            element.Loaded -= Element_Loaded;
            if (GetStealsFocusOnWindowKeydown(element))
                OnStealsFocusOnWindowKeydown_Changed(element, new DependencyPropertyChangedEventArgs(StealsFocusOnWindowKeydownProperty, false, true));
        }

        private static void SetFocusThief(Window window, UIElement element)
        {
            window.SetValue(FocusThiefProperty, element);
        }

        private static void window_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys typed into a TextBox are left alone, so text entry keeps its focus.
            if (sender is Window && !(e.OriginalSource is TextBox))
            {
                UIElement focusThief = GetFocusThief((Window)sender);

                // In the Key enumeration, LeftShift through RightCtrl cover the Shift and Ctrl
                // keys, so pressing those alone does not move focus.
                if (e.Key < Key.LeftShift || e.Key > Key.RightCtrl)
                    focusThief.Focus();
            }
        }
    }
}
