/*
 * Defines a settings tab button control exposing an active-panel name, an active flag, an icon and
 * a title as bindable dependency properties. The code-behind only registers them and loads the
 * markup; IsActive is an independent flag that nothing here derives from ActivePanel.
 */
using Melralix.UI.Navigation;
using Melralix.UI.Settings;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace Melralix.UI.ViewComponents.Settings
{
    /// <summary>
    /// Interaction logic for SettingsTabButtonUC.xaml
    /// </summary>
    public partial class SettingsTabButtonUC : UserControl
    {
        // Dependency Properties
        public static readonly DependencyProperty ActivePanelProperty = DependencyProperty.Register("ActivePanel",
            typeof(string), typeof(SettingsTabButtonUC), new PropertyMetadata(""));
        public string ActivePanel
        {
            get { return GetValue(ActivePanelProperty) as string; }
            set { SetValue(ActivePanelProperty, value); }
        }

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive",
            typeof(bool), typeof(SettingsTabButtonUC), new PropertyMetadata(false));
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        /// <summary>
        /// Icon alone has a non-empty default, so a button with no Icon set still carries that
        /// default glyph string.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon",
            typeof(string), typeof(SettingsTabButtonUC), new PropertyMetadata("\uE77B"));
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
        /// The field is named TextProperty but registers the name Title, matching the CLR property
        /// below; WPF resolves bindings and markup by the registered name, so consumers use Title.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Title",
            typeof(string), typeof(SettingsTabButtonUC), new PropertyMetadata(""));
        public string Title
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }


        public SettingsTabButtonUC()
        {
            InitializeComponent();
        }
    }
}
