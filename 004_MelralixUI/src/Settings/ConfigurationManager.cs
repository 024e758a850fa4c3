/*
 * Holds the signed-in user's server configuration and call-minute balance, and tells listeners
 * when they change. LoadConfig fetches the configuration and adopts it only on an OK response;
 * RefreshUserData builds on it to also fetch the balance and update the message box status.
 * SetSavedCredentials restores sign-in from the credential store and starts a periodic timer whose
 * ticks ask subscribers to refresh user data and fetch the balance once. RefreshCallBalance
 * instead polls with a growing delay until the balance changes, and a shared flag keeps it from
 * overlapping with itself or single refreshes.
 */
using Melralix.Models;
using Melralix.Models.Auth;
using Melralix.Models.CallBalance;
using Melralix.Models.Configuration;
using Melralix.Models.Message;
using Melralix.UI.Enumerations;
using Melralix.UI.Localization;
using Melralix.UI.Navigation;
using Melralix.UI.Services;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Timers;

namespace Melralix.UI.Settings
{
    public class ConfigurationManager : ViewModels.BaseVM, IConfigManager
    {
        // Events
        public event Action ConfigUpdated;
        public event Action MinutesUpdated;
        public event Action RequestRefresh;
        public event Action RequestRefreshUserData;

        // Properties
        public IConfiguration Config { get; set; }
        public LoginCredentials LoginCredentials
        {
            get
            {
                if (_loginCredentials == null)
                    _loginCredentials = new LoginCredentials();
                return _loginCredentials;
            }
        }
        /// <summary>
        /// Created on first access and handed this manager, so its values always follow the current
        /// Config.
        /// </summary>
        public SIPCredentials SIPCredentials
        {
            get
            {
                if (_sipCredentials == null)
                    _sipCredentials = new SIPCredentials(this);
                return _sipCredentials;
            }
        }
        public bool LoggedOut { get; set; }
        /// <summary>
        /// Registered only when a configuration is loaded and its UserProfile differs from 10; with
        /// no configuration, or a profile of 10 as ClearUser sets, the user is Anonymous.
        /// </summary>
        public AccountType UserType
        {
            get
            {
                if (Config != null && Config.UserProfile != (int)UserProfiles.Anonymous)
                {
                    return AccountType.Registered;
                }
                else
                {
                    return AccountType.Anonymous;
                }
            }
        }

        // Call Minutes
        public ICallBalanceItem CallBalance { get; set; }

        /// <summary>
        /// Holds the status of the latest fetch, failed ones included, while Config keeps the last
        /// successful configuration.
        /// </summary>
        public HttpStatusCode ConfigFetchResponse { get; set; }

        // Visibility
        public bool AllowContacts { get { return IsVisibleTab(VisibleTabs.Contacts); } }

        // Services
        public IAvailableFeaturesService AvailableFeatures { get { return Ioc.Default.GetService<IAvailableFeaturesService>(); } }
        public IDisplayInfoService DisplayInfo { get { return Ioc.Default.GetService<IDisplayInfoService>(); } }

        // Other/Misc
        public bool NeedLogin { get { return LoggedOut && AvailableFeatures.RequireLogin; } }
        public bool UseMinuteCounter { get { return Config != null && Config.UseMinuteCounter; } }


        // Services
        private IAppNavigationService appNav;
        private IConfigService configurationService;
        private IAuthService authService;
        private Models.CallBalance.ICallBalanceService callBalanceService;
        private IMessagesService messagesService;

        // Local Variables
        private LoginCredentials _loginCredentials;
        private SIPCredentials _sipCredentials;
        private bool requestingMinutes = false;
        private Timer updateUserDataTimer;

        // Constructors
        public ConfigurationManager(IAppNavigationService appNav, IConfigService configurationService, IAuthService authService, ICallBalanceService callBalanceService, IMessagesService messagesService)
        {
            this.appNav = appNav;
            this.configurationService = configurationService;
            this.authService = authService;
            this.callBalanceService = callBalanceService;
            this.messagesService = messagesService;

            // The manager starts logged out until SetSavedCredentials finds a stored password.
            LoggedOut = true;

            // A System.Timers.Timer starts disabled and raises Elapsed on a thread-pool thread, so
            // tick handlers and the balance fetch they start run off the UI thread.
            updateUserDataTimer = new Timer();
            updateUserDataTimer.Interval = Melralix.Settings.AppSettings.TimeBetweenUserDataRefresh.TotalMilliseconds;
            updateUserDataTimer.Elapsed += new ElapsedEventHandler(OnUserDataTimerElapsed);
        }

        // Load Config
        public async Task<bool> LoadConfig()
        {
            IConfiguration tempConfig = await configurationService.FetchConfig();
            ConfigFetchResponse = tempConfig.ResponseCode;

            // Unauthorized fails quietly, and any other non-OK code shows the generic network
            // error; both keep the previous Config and mark the user logged out. Example: a 503
            // shows the error, sets LoggedOut and returns false.
            switch (tempConfig.ResponseCode)
            {
                case HttpStatusCode.OK:
                    Config = tempConfig;
                    // UserType and UseMinuteCounter are computed from Config, so their bindings
                    // are told to re-read before listeners are notified.
                    OnPropertyChanged(nameof(UserType));
                    OnPropertyChanged(nameof(UseMinuteCounter));
                    ConfigUpdated?.Invoke();

                    appNav.ShowAppStatus("");

                    return true;

                case HttpStatusCode.Unauthorized:
                    break;
                default:
                    appNav.ShowAppStatus(Localization.Localization.GetString(Names.NetworkErrorGeneric));
                    break;

            }

            LoggedOut = true;
            return false;
        }

        /// <summary>
        /// Refreshes configuration and minutes (if possible) and sets message counter
        /// </summary>
        /// <returns>Config refresh result. See <see cref="HttpStatusCode"/> on how to handle the different cases.</returns>
        public async Task<bool> RefreshUserData()
        {
            // Refresh config
            bool configResult = await LoadConfig();
            if (configResult == true)
            {
                // On success, subscribers refresh first; when the minute counter is on,
                // ConfigUpdated fires a second time once the fetched balance is stored, so
                // listeners also see the balance.
                RequestRefresh?.Invoke();

                // Refresh call balance
                if (Config.UseMinuteCounter)
                {
                    CallBalance = await callBalanceService.FetchBalance();
                    ConfigUpdated?.Invoke();
                }

                messagesService.MessageBoxStatusSet(UserType != AccountType.Anonymous, "");
            }

            return configResult;
        }

        // Clear Config / User Data, because we've logged out
        public void ClearUser()
        {
            // Needs a loaded Config. Setting profile 10 makes UserType Anonymous, and the empty
            // tab list makes IsVisibleTab false for every tab.
            Config.UserProfile = (int)UserProfiles.Anonymous;
            Config.VisibleTabs = new List<string>() { };

            // Trigger event
            ConfigUpdated?.Invoke();
        }

        public void SetDefaultURL()
        {
            if (!string.IsNullOrEmpty(Melralix.Settings.LocalSettings.Settings.DefaultURL))
            {
                authService.SetDefaultURL(Melralix.Settings.LocalSettings.Settings.DefaultURL);
            }
        }
        public void SetSavedCredentials()
        {
            // Reading Password looks up the credential store for the saved user name and yields an
            // empty string when nothing is found, so LoggedOut is true exactly when no stored
            // password exists. Only when one is found are the credentials handed to the auth
            // service and the refresh timer started.
            LoggedOut = string.IsNullOrEmpty(LoginCredentials.Password);

            if (LoggedOut == false)
            {
                authService.SetCredentials(LoginCredentials.UserName, LoginCredentials.Password);
                // Set timer now that we are logged in
                SetUserDataTimerEnabled(true);
            }
        }

        public async void RefreshCallBalance()
        {
            if (requestingMinutes)
            {
                return;
            }
            requestingMinutes = true;

            // Success means a fetched balance whose LastUpdated differs from this snapshot, which
            // is null when no balance was fetched before.
            var previousLastUpdated = CallBalance?.LastUpdated;

            // Try to refresh minutes occasionally for a little bit
            int backoffSeconds = 1;
            for (int i = 0; i < 10; ++i)
            {
                if (!UseMinuteCounter)
                    break;

                CallBalance = await callBalanceService.FetchBalance();
                if (CallBalance != null && !CallBalance.LastUpdated.Equals(previousLastUpdated))
                {
                    requestingMinutes = false;
                    MinutesUpdated?.Invoke();
                    break;
                }
                // The delay doubles before each wait, so each of up to ten fetches is followed by
                // 2, 4, 8 and so on up to 1024 seconds, 2046 seconds in all if the balance never
                // changes. A null result counts as unchanged, and turning the minute counter off
                // ends the loop.
                backoffSeconds = backoffSeconds * 2;
                await Task.Delay(TimeSpan.FromSeconds(backoffSeconds));
            }
            requestingMinutes = false;
        }
        private async void AttemptOneCallBalanceRefresh()
        {
            // Skips while a polling loop runs, so a timer tick cannot overwrite the balance
            // mid-loop; it does not set the flag itself, and it reports MinutesUpdated for any
            // non-null result, changed or not.
            if (requestingMinutes)
            {
                return;
            }

            CallBalance = await callBalanceService.FetchBalance();
            if (CallBalance != null)
            {
                MinutesUpdated?.Invoke();
            }
        }

        public void SetUserDataTimerEnabled(bool isEnabled)
        {
            updateUserDataTimer.Enabled = isEnabled;
        }

        private void OnUserDataTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // The tick itself only asks subscribers to refresh user data; a balance fetch happens
            // here only when the minute counter is on.
            RequestRefreshUserData?.Invoke();
            if (UseMinuteCounter)
            {
                AttemptOneCallBalanceRefresh();
            }
        }

        public bool IsVisibleTab(VisibleTabs tab)
        {
            if (this.Config != null)
            {
                // Matches the enum name in lower case exactly, so VisibleTabs.Contacts is visible
                // only if the list holds contacts. Without a configuration, every tab is hidden.
                string tabName = tab.ToString().ToLower();
                return this.Config.VisibleTabs.Contains(tabName);
            }
            return false;
        }
    }
}
