/*
 * Sets up dependency injection for the WPF client and exposes resolved services and view models.
 * The ServiceCollection property fills a collection with singleton models, navigation services,
 * view models, a manager and services on its first read. The typed getters resolve from
 * Ioc.Default instead, so they work only once a provider built from that collection has been given
 * to it. CallVMConstructors then links the navigation services to their view models. On the first
 * application activation the locator loads configuration, decides whether to ask for login,
 * navigates home and selects audio devices. On exit it hangs up and shuts the engine down.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Melralix.Audio;
using Melralix.Models.Auth;
using Melralix.Models.Blacklist;
using Melralix.Models.CallBalance;
using Melralix.Models.CallHistory;
using Melralix.Models.Common;
using Melralix.Models.Configuration;
using Melralix.Models.Contact;
using Melralix.Models.Directory;
using Melralix.Models.Message;
using Melralix.Settings;
using Melralix.Stubs;
using Melralix.UI.Localization;
using Melralix.UI.Navigation;
using Melralix.UI.Services;
using Melralix.UI.Settings;
using Melralix.UI.ViewModels.Settings;
using Microsoft.Extensions.DependencyInjection;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Toolkit.Uwp.Notifications;

namespace Melralix.UI.ViewModels
{
    /// <summary>
    /// Abstract, so it must be subclassed to be created. Its constructor subscribes to
    /// Application.Current events, so a running WPF Application is required.
    /// </summary>
    public abstract class ViewModelLocator
    {
        #region Services

        /// <summary>
        /// Null until ServiceCollection is first read, after which it holds the one filled
        /// collection.
        /// </summary>
        private ServiceCollection _serviceCollection;

        public ServiceCollection ServiceCollection
        {
            get
            {
                // Registrations run only on the first read, and later reads return the same
                // collection, so nothing is registered twice.
                if (_serviceCollection is null)
                {
                    _serviceCollection = new ServiceCollection();

                    // MODELS
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<IEventQueue>(new EventQueue("Engine Event Queue")), "Event Queue");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<Engine>(), "Engine");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<IEngineBackend, StandInEngine>(), "Engine Backend");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<IDirectoryService, DirectoryService>(), "Directory Service");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<ICallHistoryService, CallHistoryService>(), "Call History Service");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<IContactsService, ContactsService>(), "Contacts Service");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<IMessagesService, MessagesService>(), "Messages Service");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<IAuthService, AuthService>(), "Auth Service");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<IConfigService, ConfigurationService>(), "Configuration Service");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<IBlacklistService, BlacklistService>(), "Blacklist Service");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<ICallBalanceService, CallBalanceService>(), "Call Balance Service");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<CallManager>(), "Call Manager");

                    // NAVIGATION
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<IAppNavigationService, AppNavigationService>(), "App Navigation Service");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<IDirectoryNavigationService, DirectoryNavigationService>(), "Directory Navigation Service");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<ICallHistoryNavigationService, CallHistoryNavigationService>(), "Call History Navigation Service");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<IContactNavigationService, ContactNavigationService>(), "Contact Navigation Service");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<ISignMailNavigationService, SignMailNavigationService>(), "SignMail Navigation Service");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<ICallNavigationService, CallNavigationService>(), "Call Navigation Service");

                    // VIEWMODELS
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<MainWindowVM>(), "MainWindowVM");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<DirectoryVM>(), "DirectoryVM");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<CallHistoryVM>(), "CallHistoryVM");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<SignMailVM>(), "SignMailVM");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<SettingsModalVM>(), "SettingsModalVM");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<NavigationBarVM>(), "NavigationBarVM");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<ContactsVM>(), "ContactsVM");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<MessageBoxVM>(), "MessageBoxVM");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<PersonalSettingsPanelVM>(), "PersonalSettingsPanelVM");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<HelpSettingsPanelVM>(), "HelpSettingsPanelVM");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<CallModalVM>(), "CallModalVM");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<IncomingCallModalVM>(), "IncomingCallModalVM");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<DeviceSettingsPanelVM>(), "DeviceSettingsPanelVM");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<CameraVM>(), "CameraVM");

                    // MANAGERS
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<IConfigManager, ConfigurationManager>(), "Configuration Manager");

                    // SERVICES
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<ICallService, CallService>(), "Call Service");
                    GuardAddSingleton(() => _serviceCollection.AddSingleton<ISharedTextService, SharedTextService>(), "Shared Text Service");
                }

                return _serviceCollection;
            }
        }

        /// <summary>
        /// Both handlers stay attached for the locator's lifetime and are never removed.
        /// </summary>
        public ViewModelLocator()
        {
            Application.Current.Activated += OnApplicationActivated;
            Application.Current.Exit += OnApplicationExit;
        }

        /// <summary>
        /// Each getter resolves a singleton and creates it on first use, so this call also
        /// instantiates these services and view models. It must run after Ioc.Default is
        /// configured, and the navigation services hold these references only after it has run.
        /// </summary>
        public void CallVMConstructors()
        {
            AppNavigationService.DirectoryNav = DirectoryNavigationService;
            AppNavigationService.ContactsNav = ContactNavigationService;
            AppNavigationService.CallHistoryNav = CallHistoryNavigationService;
            AppNavigationService.SignMailNav = SignMailNavigationService;
            AppNavigationService.CallNav = CallNavigationService;
            AppNavigationService.CallService = CallService;
            AppNavigationService.MainWindow = MainWindow;
            AppNavigationService.Contacts = Contacts;
            AppNavigationService.SettingsModal = SettingsModal;
            AppNavigationService.NavBar = NavBar;
            AppNavigationService.MessageBox = MessageBox;
            AppNavigationService.CallModal = CallModal;

            DirectoryNavigationService.Directory = Directory;
            ContactNavigationService.Contacts = Contacts;

            CallHistoryNavigationService.CallHistory = CallHistory;
            SignMailNavigationService.SignMail = SignMail;

            // The same CallModal singleton that AppNavigationService received above.
            CallNavigationService.CallModalVM = CallModal;
            CallNavigationService.IncomingCallModalVM = IncomingCallModal;
        }

        #endregion

        #region App Services
        /// <summary>
        /// Resolved again on every access rather than cached. Because each registration is a
        /// singleton, the same object comes back each time.
        /// </summary>
        IAppNavigationService AppNavigationService => Ioc.Default.GetService<IAppNavigationService>();
        IDirectoryNavigationService DirectoryNavigationService => Ioc.Default.GetService<IDirectoryNavigationService>();
        IContactNavigationService ContactNavigationService => Ioc.Default.GetService<IContactNavigationService>();
        ICallHistoryNavigationService CallHistoryNavigationService => Ioc.Default.GetService<ICallHistoryNavigationService>();
        ISignMailNavigationService SignMailNavigationService => Ioc.Default.GetService<ISignMailNavigationService>();
        ICallNavigationService CallNavigationService => Ioc.Default.GetService<ICallNavigationService>();

        IAuthService AuthService => Ioc.Default.GetService<IAuthService>();

        IConfigManager ConfigManager => Ioc.Default.GetService<IConfigManager>();

        ICallService CallService => Ioc.Default.GetService<ICallService>();
        #endregion

        #region View Model Instances

        /// <summary>
        /// Public counterparts of the private getters; each read returns the shared singleton.
        /// </summary>
        public MainWindowVM MainWindow => Ioc.Default.GetService<MainWindowVM>();
        public DirectoryVM Directory => Ioc.Default.GetService<DirectoryVM>();
        public ContactsVM Contacts => Ioc.Default.GetService<ContactsVM>();
        public SignMailVM SignMail => Ioc.Default.GetService<SignMailVM>();
        public CallHistoryVM CallHistory => Ioc.Default.GetService<CallHistoryVM>();
        public NavigationBarVM NavBar => Ioc.Default.GetService<NavigationBarVM>();
        public MessageBoxVM MessageBox => Ioc.Default.GetService<MessageBoxVM>();
        public SettingsModalVM SettingsModal => Ioc.Default.GetService<SettingsModalVM>();

        public PersonalSettingsPanelVM PersonalSettingsPanel => Ioc.Default.GetService<PersonalSettingsPanelVM>();

        public HelpSettingsPanelVM HelpSettingsPanel => Ioc.Default.GetService<HelpSettingsPanelVM>();

        public CallModalVM CallModal => Ioc.Default.GetService<CallModalVM>();
        public IncomingCallModalVM IncomingCallModal => Ioc.Default.GetService<IncomingCallModalVM>();

        public DeviceSettingsPanelVM DeviceSettingsPanel => Ioc.Default.GetService<DeviceSettingsPanelVM>();

        public CameraVM SelfView => Ioc.Default.GetService<CameraVM>();

        #endregion

        #region Private

        /// <summary>
        /// Keeps startup in OnApplicationActivated to a single run, even though WPF raises
        /// Activated every time the application returns to the foreground.
        /// </summary>
        private bool initialized = false;

        private void OnApplicationActivated(object sender, EventArgs e)
        {
            if (!initialized)
            {
                // Set before any work, so an activation during the calls below cannot start
                // startup again. It is not reset if a later step throws.
                initialized = true;

                // Defaults and saved credentials are applied before NeedLogin is checked.
                ConfigManager.SetDefaultURL();
                ConfigManager.SetSavedCredentials();

                if (ConfigManager.NeedLogin)
                {
                    AppNavigationService.ShowLoginModal();
                }
                else
                {
                    // The refresh is not awaited, so navigation below runs at once and this
                    // continuation runs later. ContinueWith is given no scheduler, so the
                    // continuation is not tied to the UI thread, which is why the login modal
                    // below goes through the Dispatcher. If the refresh task ends with an
                    // exception, reading Result rethrows it inside the continuation.
                    ConfigManager.RefreshUserData().ContinueWith(refreshSuccessResult =>
                    {
                        if (refreshSuccessResult.Result == true)
                        {
                            // Only a true result passes the refreshed SIP user name, password and
                            // domain to the auth service.
                            AuthService.SetSipCredentials(ConfigManager.SIPCredentials.UserName, ConfigManager.SIPCredentials.Password, ConfigManager.SIPCredentials.ProvderDomain);
                        }
                        else
                        {
                            // Only 401 and 503 produce a login message. Any other failure status
                            // shows none, and the RequireLogin check still follows in every
                            // failure case.
                            switch (ConfigManager.ConfigFetchResponse)
                            {
                                case System.Net.HttpStatusCode.Unauthorized:
                                    AppNavigationService.ShowLoginResult(Melralix.UI.Localization.Names.SettingsLogInResultFailChanged);
                                    break;
                                case System.Net.HttpStatusCode.ServiceUnavailable:
                                    AppNavigationService.ShowLoginResult(Melralix.UI.Localization.Names.SettingsLogInResultFailNetwork);
                                    break;
                            }

                            if (ConfigManager.AvailableFeatures.RequireLogin)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        AppNavigationService.ShowLoginModal();
                                    });
                            }
                        }
                    });
                }

                // Runs right after the refresh starts, whatever its outcome, so the home and
                // directory views appear before the login state is settled.
                AppNavigationService.NavigateToHome();
                DirectoryNavigationService.NavigateToDirectory(Directory.CurrentDirectory);
                // Applies the microphone and speaker device IDs saved in local settings.
                AudioManager.SelectDevice(LocalSettings.Settings.MicrophoneDeviceID, LocalSettings.Settings.SpeakerDeviceID);

                // Subscribing uses the Windows toast API. A TypeLoadException, raised when its
                // types cannot be loaded, is logged, and startup goes on without handling toast
                // activation.
                try
                {
                    // Listen to notification activation
                    ToastNotificationManagerCompat.OnActivated += (toastArgs) =>
                    {
                        // Toast activation arrives off the UI thread, so the button argument is
                        // passed to the incoming call view model through the Dispatcher.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            IncomingCallModal.OnToastButtonClicked(toastArgs.Argument);
                        });
                    };
                }
                catch (TypeLoadException ex)
                {
                    Engine.RemoteLogEventSend($"Startup crash on Windows 10 API call for toasts: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Runs one registration and swallows any exception after logging it with the given label.
        /// A skipped registration shows up later, when that service or one that depends on it is
        /// resolved.
        /// </summary>
        private void GuardAddSingleton(Action action, string message)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Engine.RemoteLogEventSend($"Startup crash. {message}: {ex.Message}");
            }

        }

        /// <summary>
        /// The call is hung up before the engine is shut down, so the hang-up is issued while the
        /// engine is still running. GetService&lt;Engine&gt; returns the same singleton registered
        /// above.
        /// </summary>
        private void OnApplicationExit(object sender, ExitEventArgs e)
        {
            CallService.HangUp();
            Ioc.Default.GetService<Engine>().Shutdown();
        }

        #endregion
    }
}
