/*
 * Holds a dialog button's enabled state and the brushes a view binds to it. The constructor
 * derives dimmed copies of the enabled foreground and background, and the IsEnabled setter swaps
 * between the two pairs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Melralix.UI.ViewModels
{
    public class DialogButtonVM : ObservableRecipient
    {
        private Brush _foreground;
        private Brush _background;
        private bool _isEnabled;

        /// <summary>
        /// Brush pairs fixed at construction; IsEnabled copies one pair into Foreground and
        /// Background.
        /// </summary>
        private SolidColorBrush enabledForeground;
        private SolidColorBrush disabledForeground;
        private SolidColorBrush enabledBackground;
        private SolidColorBrush disabledBackground; 
        

        public Brush Foreground
        {
            get { return _foreground; }
            set { SetProperty(ref _foreground, value); }
        }
        public Brush Background
        {
            get { return _background; }
            set { SetProperty(ref _background, value); }
        }
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                SetProperty(ref _isEnabled, value);
                // Runs even when SetProperty finds no change, so a new instance created with false
                // still gets the disabled brushes.
                if (value)
                {
                    Foreground = enabledForeground;
                    Background = enabledBackground;
                }
                else
                {
                    Foreground = disabledForeground;
                    Background = disabledBackground;
                }
            }
        }

        public DialogButtonVM(bool isEnabled)
        {
            // Both application resources must be SolidColorBrush instances or the cast fails.
            enabledForeground = (SolidColorBrush)Application.Current.Resources["DarkBrush"];
            enabledBackground = (SolidColorBrush)Application.Current.Resources["ButtonStandardBackground"];
            disabledForeground = GetDimBrush(enabledForeground);
            disabledBackground = GetDimBrush(enabledBackground);

            IsEnabled = isEnabled;
        }

        public DialogButtonVM(bool isEnabled, SolidColorBrush baseForeground, SolidColorBrush baseBackground)
        {
            enabledForeground = baseForeground;
            enabledBackground = baseBackground;
            disabledForeground = GetDimBrush(baseForeground);
            disabledBackground = GetDimBrush(baseBackground);

            IsEnabled = isEnabled;
        }

        /// <summary>
        /// Dims each RGB channel separately; alpha is not copied, so Color.FromRgb makes the result
        /// opaque.
        /// </summary>
        private SolidColorBrush GetDimBrush(SolidColorBrush brush)
        {          
            byte r = GetOffset(brush.Color.R);
            byte g = GetOffset(brush.Color.G);
            byte b = GetOffset(brush.Color.B);
            return new SolidColorBrush(Color.FromRgb(r, g, b));
        }

        private byte GetOffset(byte channel)
        {
            // Bright channels move down 50 and dark ones up 50: 200 becomes 150, 30 becomes 80,
            // and 125 becomes 175. Results stay between 50 and 205, so the byte casts never wrap.
            if (channel > 125)
            {
                return ((byte)(channel - 50));
            }
            
            else
            {
                return ((byte)(channel + 50));
            }
        }
    }
}
