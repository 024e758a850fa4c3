/*
 * Defines a navigation button control whose look is driven by six bindable dependency properties:
 * an icon, a custom icon, a crossed-out flag, a title, a state text and a selection flag. The
 * code-behind adds no behaviour beyond registering these properties and loading the control's
 * markup, so every use of these values happens where they are bound.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melralix.UI.ViewComponents
{
    /// <summary>
    /// Interaction logic for NavigationButtonUC.xaml
    /// </summary>
    public partial class NavigationButtonUC : UserControl
    {
        // Dependency properties
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon",
            typeof(string), typeof(NavigationButtonUC), new PropertyMetadata(""));
        /// <summary>
        /// String getters use an as-cast, so a non-string value in the property reads back as null
        /// rather than throwing; the registered default is an empty string.
        /// </summary>
        public string Icon
        {
            get
            {
                return GetValue(IconProperty) as string;
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }

        /// <summary>
        /// Unlike the other text properties, this one defaults to the literal text None instead of
        /// an empty string, so an unset custom icon still reads as a non-empty value.
        /// </summary>
        public static readonly DependencyProperty CustomIconProperty = DependencyProperty.Register("CustomIcon",
            typeof(string), typeof(NavigationButtonUC), new PropertyMetadata("None"));
        public string CustomIcon
        {
            get
            {
                return GetValue(CustomIconProperty) as string;
            }
            set
            {
                SetValue(CustomIconProperty, value);
            }
        }

        public static readonly DependencyProperty CrossedOutProperty = DependencyProperty.Register("CrossedOut",
            typeof(bool), typeof(NavigationButtonUC), new PropertyMetadata(false));
        /// <summary>
        /// The boolean getters unbox directly; the registered default of false and WPF's type check
        /// on SetValue keep null out, so the cast never meets a null.
        /// </summary>
        public bool CrossedOut
        {
            get { return (bool)GetValue(CrossedOutProperty); }
            set { SetValue(CrossedOutProperty, value); }
        }

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title",
         typeof(string), typeof(NavigationButtonUC), new PropertyMetadata(""));
        public string Title
        {
            get
            {
                return GetValue(TitleProperty) as string;
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State",
        typeof(string), typeof(NavigationButtonUC), new PropertyMetadata(""));
        public string State
        {
            get
            {
                return GetValue(StateProperty) as string;
            }
            set
            {
                SetValue(StateProperty, value);
            }
        }

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected",
            typeof(bool), typeof(NavigationButtonUC), new PropertyMetadata(false));
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        // Constructors
        public NavigationButtonUC()
        {
            InitializeComponent();
        }
    }
}
