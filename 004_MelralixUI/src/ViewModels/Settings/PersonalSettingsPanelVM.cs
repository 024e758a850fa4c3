/*
 * Backs the account panel of the settings screens. It shows the signed-in name, number and minute
 * balance, and one command signs in or signs out depending on the LoggedOut flag kept in the
 * config manager. The constructor fills the form from the stored login credentials. It also
 * subscribes to the config manager's update events, so the shown account data and minutes refresh
 * whenever new data arrives. On sign-in, credentials go to the auth service and the config manager
 * fetches user data. Only a successful fetch sets the SIP credentials, keeps or drops the saved
 * credentials and resets the navigation state; sign-out reverses these steps.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Security;
using System.Windows;
using System.Windows.Input;
using Melralix.Models.Auth;
using Melralix.UI.Localization;
using Melralix.UI.Navigation;
using Melralix.UI.Services;
using Melralix.UI.Settings;
using Melralix.UI.Threads;
using Melralix.UI.ViewComponents.Settings;

namespace Melralix.UI.ViewModels.Settings
{
    public class PersonalSettingsPanelVM : BaseVM
    {
        #region private fields

        private string _userName;
        private string _logInButtonText;
        private string _logInResult;
        private string _displayName;
        private string _bravoTorAccount;
        private string _userMinutes;
        private bool _stayLoggedIn;
        private bool _allowLogIn;
        private bool _isModal = false;

        /// <summary>
        /// Holds the password typed in the view. The constructor fills it from the stored
        /// credentials, and OnLogIn turns it into a plain string only for one sign-in attempt.
        /// </summary>
        private SecureString _passwordSecureString;
        IAppNavigationService appNav;
        private IWebLinksService WebLinksService { get; }
        #endregion

        #region private constants

        private const string DEFAULT_ACCOUNT = "anonymous";
        #endregion

        #region public properties

        public IConfigManager ConfigManager { get; set; }
        public ICommand RegisterCommand { get; private set; }
        public ICommand ForgotCommand { get; private set; }
        public ICommand LogInCommand { get; private set; }

        // Event to notify View to clear password
        public event Action ClearPassword;

        public SecureString PasswordSecureString
        {
            get => _passwordSecureString;
            set => SetProperty(ref _passwordSecureString, value);
        }

        /// <summary>
        /// Computed on every read by putting the config manager's display-info name into the
        /// localized template; no change notification is raised for it.
        /// </summary>
        public string AccountType => string.Format(Localization.Localization.GetString(Names.SettingsAccountType), this.ConfigManager.DisplayInfo.Name);

        public string UserName { get => _userName; set => SetProperty(ref _userName, value); }
        public string LogInButtonText { get => _logInButtonText; set => SetProperty(ref _logInButtonText, value); }
        public string LogInResult { get => _logInResult; set=>SetProperty(ref _logInResult, value); }
        public string DisplayName { get => _displayName; set => SetProperty(ref _displayName, value); }
        public string BravoTorAccount { get => _bravoTorAccount; set=>SetProperty(ref _bravoTorAccount, value); }
        public string UserMinutes { get => _userMinutes; set=>SetProperty(ref _userMinutes, value); }
        public bool StayLoggedIn { get=>_stayLoggedIn; set=>SetProperty(ref _stayLoggedIn ,value); }
        public bool AllowLogIn { get=> _allowLogIn; set=>SetProperty(ref _allowLogIn, value); }
        /// <summary>
        /// Backed by the config manager instead of a field, so the signed-out state is shared with
        /// it. The setter writes through and raises the change itself, because SetProperty needs a
        /// backing field.
        /// </summary>
        public bool LoggedOut {   get => ConfigManager.LoggedOut; set  { ConfigManager.LoggedOut = value; OnPropertyChanged(nameof(LoggedOut)); } }
        public bool IsModal { get => _isModal; set {SetProperty(ref _isModal, value); } }
        /// <summary>
        /// Computed from IsModal: 16 when shown in a modal, otherwise 0. IsModal's setter does not
        /// announce this property, so UpdatePanel must be called after IsModal changes for the
        /// margin to refresh.
        /// </summary>
        public double PanelMarginSize { get => IsModal ? 16 : 0; }

        #endregion

        #region public construction/destruction

        public PersonalSettingsPanelVM(IAppNavigationService appNav, IWebLinksService webLinksService, IAuthService authService, IConfigManager configManager) : base(navService: appNav)
        {
            this.appNav = appNav;
            WebLinksService = webLinksService;
            this.authService = authService;
            ConfigManager = configManager;

            RegisterCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(this.Register);
            ForgotCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(this.Forgot);
            LogInCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(this.OnLogIn);

            UserName = configManager.LoginCredentials.UserName;
            // Stay-logged-in is on each time this model is built, so a successful sign-in saves
            // the password unless the user turns it off first.
            StayLoggedIn = true;
            // Runs only after ConfigManager is assigned, because the button text reads LoggedOut
            // from it.
            this.SetLogInButtonText();

            LogInResult = "";
            AllowLogIn = true;

            // Both handlers rewrite the bound account fields, so the panel follows user-data
            // refreshes made elsewhere as well as the ones OnLogIn starts.
            this.ConfigManager.ConfigUpdated += this.SetAccountDisplayInfo;
            this.ConfigManager.MinutesUpdated += this.OnMinutesUpdated;

            // Convert password to SecureString
            PasswordSecureString = new SecureString();
            // Copied one character at a time because SecureString has no constructor that takes a
            // string. An empty stored password leaves it empty, which OnLogIn treats as missing
            // input.
            foreach (char c in configManager.LoginCredentials.Password)
                PasswordSecureString.AppendChar(c);

            // Populate on visit if logged in
            if (!ConfigManager.LoggedOut)
                this.SetAccountDisplayInfo();
        }

        #endregion

        #region public methods

        public void UpdatePanel()
        {
            OnPropertyChanged(nameof(PanelMarginSize));
        }

        #endregion

        #region privates

        private void Register()
        {
            // open Control Center: Register page on MyAccount site 
            Process.Start(new ProcessStartInfo(WebLinksService.RegisterLink) { UseShellExecute = true });
        }

        private void Forgot()
        {
            // open Control Center: Forgot Password page on MyAccount site
            Process.Start(new ProcessStartInfo(WebLinksService.ForgotPasswordLink) { UseShellExecute = true });
        }

        /// <summary>
        /// Runs as async void so the command can await the user-data refresh. AllowLogIn stays
        /// false from here until the last line, so a bound log-in button is disabled while the
        /// refresh is pending. Only the empty-input return sets it back early.
        /// </summary>
        private async void OnLogIn()
        {
            AllowLogIn = false;
            if (LoggedOut == true)
            {
                //copy the secure string out for single use;
                var passwordString = new NetworkCredential("", this.PasswordSecureString).Password;
                // If either field is empty, the attempt stops here with a message and makes no
                // auth-service call. For example, a user name with a blank password box never
                // reaches RefreshUserData.
                if (String.IsNullOrEmpty(UserName) || String.IsNullOrEmpty(passwordString))
                {
                    LogInResult = Localization.Localization.GetString(Names.SettingsLogInResultEmpty);
                    AllowLogIn = true;
                    return;
                }

                authService.ClearRegistration();
                // The auth service gets the entered credentials before RefreshUserData is awaited.
                // The config manager's user name is updated even if that refresh then fails.
                authService.SetCredentials(UserName, passwordString);
                ConfigManager.LoginCredentials.UserName = UserName;

                // True means user data was fetched. Only then are the SIP credentials from that
                // data passed to the auth service and auto-reject turned off.
                if (await ConfigManager.RefreshUserData())
                {
                    authService.SetSipCredentials(ConfigManager.SIPCredentials.UserName, 
                        ConfigManager.SIPCredentials.Password, ConfigManager.SIPCredentials.ProvderDomain);
                    authService.AutoRejectSet(false);

                    // With StayLoggedIn, the password is stored next to the user name. Without it,
                    // any password stored for that user name is removed.
                    if (StayLoggedIn)
                    {
                        ConfigManager.LoginCredentials.Password = passwordString;
                    } else
                    {
                        ConfigManager.LoginCredentials.Password = "";
                    }

                    SetAccountDisplayInfo();
                    // LoggedOut changes before the button text is recomputed, so the button now
                    // shows the log-out text.
                    LoggedOut = false;
                    this.SetLogInButtonText();

                    appNav.ResetUI();
                    ConfigManager.SetUserDataTimerEnabled(true);

                    LogInResult = "";

                    appNav.ClearModal();
                }
                else
                {
                    // An Unauthorized status from the last config fetch is reported as wrong
                    // credentials; any other failed refresh is reported as a network problem.
                    if (ConfigManager.ConfigFetchResponse == HttpStatusCode.Unauthorized)
                    {
                        LogInResult = Localization.Localization.GetString(Names.SettingsLogInResultFailCredentials);
                    } else
                    {
                        LogInResult = Localization.Localization.GetString(Names.SettingsLogInResultFailNetwork);
                    }
                }
            }
            else
            {
                //Log out:

                //1) Clear the form
                UserName = "";
                // The view clears its own password box through this event, since this model holds
                // no reference to that control; with no handler nothing happens.
                this.ClearPassword?.Invoke();

                //2) Clear security
                authService.ClearCredentials();
                authService.ClearRegistration();

                //3) Clear ConfigManager:
                ConfigManager.LoginCredentials.UserName = "";
                this.LoggedOut = true;

                // When the feature set requires a login, the user is sent to the login modal with
                // user data cleared and auto-reject on. Otherwise the default config profile is
                // fetched again and its SIP credentials are used, with the provider domain taken
                // from Config.
                if (ConfigManager.AvailableFeatures.RequireLogin)
                {
                    // only show if modal is visible
                    appNav.ClearModal();
                    appNav.ShowLoginModal();
                    ConfigManager.ClearUser();
                    authService.AutoRejectSet(true);
                }
                else
                {
                    // log back in the config profile as a default
                    await ConfigManager.RefreshUserData();
                    var sipCredential = ConfigManager.SIPCredentials;
                    authService.SetSipCredentials(sipCredential.UserName, sipCredential.Password, ConfigManager.Config.ProviderDomain);
                }
                
                appNav.ResetUI();
                // The periodic user-data timer runs only while a user is signed in: it is enabled
                // after sign-in and disabled here.
                ConfigManager.SetUserDataTimerEnabled(false);

                LogInResult = Localization.Localization.GetString(Names.SettingsLogOutResult);
                this.SetLogInButtonText();
            }
            AllowLogIn = true;
        }

        private void SetLogInButtonText()
        {
            // Shows the log-in text while signed out and the log-out text while signed in.
            LogInButtonText = LoggedOut ? Localization.Localization.GetString(Names.SettingsLogInButton): Localization.Localization.GetString(Names.SettingsLogOutButton);
        }

        private void SetAccountDisplayInfo()
        {
            // Name and number are updated only when Config exists; the minute balance is refreshed
            // either way.
            if (this.ConfigManager.Config != null)
            {
                this.DisplayName = ConfigManager.Config.DisplayName;
                this.BravoTorAccount = ConfigManager.Config.PhoneNumber;
            }
            OnMinutesUpdated();
        }

        private void OnMinutesUpdated()
        {

            // Without a call balance, the previous UserMinutes text stays as it was.
            if (ConfigManager.CallBalance != null)
            {
                int minutes = (int) ConfigManager.CallBalance.CurrentCallBalance;

                // Picks the singular template for 1 or -1 and the plural one otherwise. For
                // example, a balance of 1 gives the singular text, while 0 or 12 give the plural.
                if (Math.Abs(minutes) == 1)
                    this.UserMinutes = string.Format(Localization.Localization.GetString(Names.CallBalanceRemainingMinute), minutes);
                else
                    this.UserMinutes = string.Format(Localization.Localization.GetString(Names.CallBalanceRemainingMinutes), minutes);
            }

        }

        /// <summary>
        /// Assigned in the constructor and used only by OnLogIn for credentials, registration and
        /// auto-reject.
        /// </summary>
        IAuthService authService;
        #endregion
    }
}
