/*
 * Bridges the sign-in panel's password box and its view model, since a password box cannot be
 * bound. On construction it copies the view model's stored password into the box and subscribes to
 * the view model's clear request. Afterwards each edit pushes the box's secure password back, and
 * pressing Return runs the view model's log-in command.
 */
using System.Net;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melralix.UI.ViewComponents.Settings
{
    /// <summary>
    /// Interaction logic for PersonalSettingsPanel.xaml
    /// </summary>
    public partial class PersonalSettingsPanel : UserControl
    {
        public PersonalSettingsPanel()
        {
            InitializeComponent();

            // The data context is tested straight after the markup loads, so this prefill and
            // subscription happen only if the markup itself supplies the view model; a context
            // assigned later by a parent skips both.
            if (DataContext is ViewModels.Settings.PersonalSettingsPanelVM vm)
            {
                // Handling password set like this because we can't bind passwordbox. Use our non-encrypted temp string instead.
                Password_Box.Password = new NetworkCredential("", vm.PasswordSecureString).Password;
                vm.ClearPassword += OnClearPassword;
            }
            Password_Box.KeyDown += new KeyEventHandler(OnPasswordInput);
        }

        private void OnPasswordInput(object sender, KeyEventArgs e)
        {
            // Only Return acts; the log-in command runs with a null parameter, taken from the
            // password box's own data context.
            if(e.Key == Key.Return)
            {
                if(sender is PasswordBox passwordBox)
                {
                    if(passwordBox.DataContext is ViewModels.Settings.PersonalSettingsPanelVM vm)
                    {
                        vm.LogInCommand.Execute(null);
                    }
                }
            }
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext is ViewModels.Settings.PersonalSettingsPanelVM vm)
            {
                if (sender is PasswordBox passwordBox) // This design choice can be reassessed once there is concensus on CommandParameter
                    vm.PasswordSecureString = passwordBox.SecurePassword;   // Using a SecureString is the best we can do in case a hack into the computer memory is performed
            }
        }

        // Callbacks
        private void OnClearPassword()
        {
            Password_Box.Password = ""; // PasswordBoxes cannot be data binded in wpf
        }
    }
}
