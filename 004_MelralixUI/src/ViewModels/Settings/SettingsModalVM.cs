/*
 * Drives the settings dialog. It registers itself with the navigation service as the current
 * settings modal. It builds the dialog view and its personal, device and help panels on first
 * access, then returns those same instances each time. The navigation command takes a panel
 * element and makes it the current panel, and the close command asks the navigation service to
 * clear the modal.
 */
using System.Windows;
using System.Windows.Input;
using Melralix.UI.Navigation;
using Melralix.UI.Threads;
using Melralix.UI.ViewComponents.Settings;
using CommunityToolkit.Mvvm.Input;

namespace Melralix.UI.ViewModels.Settings
{
    /// <summary>
    /// This class handles logic relevant to Settings Modal View
    /// </summary>
    public class SettingsModalVM : BaseVM, ISettingsModal
    {
        #region backing fields
        private FrameworkElement _currentPanel;
        private FrameworkElement _view;
        private PersonalSettingsPanel _personalSettings;
        private DeviceSettingsPanel _deviceSettings;
        private HelpSettingsPanel _helpSettings;
        /// <summary>
        /// Kept for closing the dialog; the constructor hands this object to the same service as
        /// its settings modal.
        /// </summary>
        private readonly IAppNavigationService appNav;
        #endregion

        #region public properties

        /// <summary>
        /// Takes the panel element to show as its command parameter.
        /// </summary>
        public ICommand NavigateCommand { get; private set; }
        public ICommand SettingsClose { get; private set; }

        /// <summary>
        /// Indicates 'selected panel' in Settings Modal
        /// </summary>
        public FrameworkElement CurrentPanel { get => _currentPanel; set => SetProperty(ref _currentPanel, value); }
        /// <summary>
        /// Settings Modal content 
        /// </summary>
        public FrameworkElement View { get { if (_view == null) _view = new Views.SettingsModal(); return _view; } }
        /// <summary>
        /// Panel content for Personal Settings
        /// </summary>
        public PersonalSettingsPanel PersonalSettings { get { if (_personalSettings == null) _personalSettings = new PersonalSettingsPanel(); return _personalSettings; } }
        /// <summary>
        /// Panel content for Device Settings
        /// </summary>
        public DeviceSettingsPanel DeviceSettings { get { if (_deviceSettings == null) _deviceSettings = new DeviceSettingsPanel(); return _deviceSettings; } }
        /// <summary>
        /// Panel content for Help 
        /// </summary>
        public HelpSettingsPanel HelpSettings { get { if (_helpSettings == null) _helpSettings = new HelpSettingsPanel(); return _helpSettings; } }
        #endregion

        #region ctors
        public SettingsModalVM(IAppNavigationService appNav) : base(appNav)
        {
            this.appNav = appNav;
            // Hands this instance to the navigation service, which from then on refers to it as
            // the settings modal.
            appNav.SettingsModal = this;
            NavigateCommand = new RelayCommand<FrameworkElement>(OnNavigateCommand);
            SettingsClose = new RelayCommand(OnSettingsClose);

        }
        #endregion

        #region privates

        private void OnNavigateCommand(FrameworkElement selectedPanel)
        {
            // The element passed in becomes the current panel unchanged, including null.
            this.CurrentPanel = selectedPanel;
        }

        private void OnSettingsClose()
        {
            // Only asks the navigation service to clear the modal; the panels built here remain in
            // their fields for the next opening.
            appNav.ClearModal();
        }
        #endregion
    }
}
