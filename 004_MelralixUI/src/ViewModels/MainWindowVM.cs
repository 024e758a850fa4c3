/*
 * Holds the main window's shared state: the current view and panel, background, modal, dial string
 * and status text. Other view models reach this instance through appNav.MainWindow, which the
 * constructor sets, and push panels and modals into it. Many properties are computed from
 * ConfigManager on each read and store nothing. For that reason, OnConfigUpdated and
 * OnMinutesUpdated raise their change notifications by name so bindings re-read them. Setting
 * Modal also sets DialPadFocus and ModalCoverVisible, so the dial pad gives up focus and the cover
 * shows while a modal is up.
 */
using Melralix.Calling;
using Melralix.Settings;
using Melralix.UI.Enumerations;
using Melralix.UI.Localization;
using Melralix.UI.Navigation;
using Melralix.UI.Settings;
using Melralix.UI.Views;

using CommunityToolkit.Mvvm.Input;

using System;
using System.Windows;
using System.Windows.Input;

namespace Melralix.UI.ViewModels
{
    public class MainWindowVM : BaseVM, IMainWindow
    {
        IAppNavigationService appNav;
        public IConfigManager ConfigManager { get; set; }
       
        BaseVM _currentView;
        FrameworkElement _currentPanel;
        FrameworkElement _background;
        FrameworkElement _modal;
        string _dialString;
        string _appStatus;
        bool _modalCoverVisible;
        

         
        ICommand _dialPadCall;
        public ICommand DialPadCall 
        { 
            get => _dialPadCall;
            set { SetProperty(ref _dialPadCall, value); } 
        }

        public ICommand ViewSignInCommand { get; private set; }

        bool _dialPadVisible;

        public bool DialPadVisible
        {
            // Visible only when the local flag is set and the config allows the Dialer tab. A
            // config change needs OnConfigUpdated to refresh the binding.
            get => _dialPadVisible && ConfigManager.IsVisibleTab(VisibleTabs.Dialer);
            set { SetProperty(ref _dialPadVisible, value); }
        }


        bool _dialPadFocus;

        public bool DialPadFocus
        {
            get => _dialPadFocus;
            set { SetProperty(ref _dialPadFocus, value); }
        }


        public BaseVM CurrentView 
        { 
            get => _currentView;
            set => SetProperty(ref _currentView, value); 
        }

        public FrameworkElement CurrentPanel
        {
            get => _currentPanel;
            set => SetProperty(ref _currentPanel, value);
        }

        public FrameworkElement Background
        {
            get => _background;
            set => SetProperty(ref _background, value);
        }





        public FrameworkElement Modal
        {
            get { return _modal; }
            set {
                // Focus and cover are derived from whether a modal is present, and they are set
                // before the modal itself is stored.
                DialPadFocus = value == null;
                ModalCoverVisible = value != null;
                SetProperty(ref _modal, value);
            }
        }

        public bool ModalCoverVisible
        {
            get => _modalCoverVisible;
            set => SetProperty(ref _modalCoverVisible, value);
        }
        public bool LoginReminderVisible
        {
            // Shown only to anonymous users, and only when the LoginReminder feature is available.
            get => ConfigManager.UserType ==AccountType.Anonymous && ConfigManager.AvailableFeatures.LoginReminder;
        }

        public bool UserInfoVisible
        {
            get => ConfigManager.UserType != AccountType.Anonymous;
        }
        public bool UseMinuteCounter
        {
            get => ConfigManager.UseMinuteCounter;
        }
        public string Title
        {
            get { return ConfigManager.DisplayInfo.Name; }
        }

        public int Minutes
        {
            get { 
                // Any fractional part of the balance is dropped by the cast. Without a balance,
                // the AppSettings.SubscriberMinutesLow fallback is reported instead.
                if(ConfigManager.CallBalance != null)
                    return (int)ConfigManager.CallBalance.CurrentCallBalance;
                else
                    return AppSettings.SubscriberMinutesLow;

            }
        }

        public string MinutesString
        {
            get {
                if (ConfigManager.CallBalance != null)
                {
                    // The singular string is chosen when the absolute value is 1, so both 1 and -1
                    // are singular; 0 and every other value use the plural. Minutes is passed as
                    // the format argument.
                    return string.Format(
                        Math.Abs(Minutes) == 1
                        ? Localization.Localization.GetString(Localization.Names.CallBalanceRemainingMinute)
                        : Localization.Localization.GetString(Localization.Names.CallBalanceRemainingMinutes),
                        Minutes);
                }
                else
                {
                    // With no balance, the text is empty, even though Minutes still reports the
                    // fallback value.
                    return "";
                }

            }
        }

        public string DisplayName
        { 
            // Returns null rather than throwing when Config has not been loaded.
            get => ConfigManager.Config?.DisplayName; 
        }
        public string PhoneNumber
        { 
            get => ConfigManager.Config?.PhoneNumber;
        }

        public string DialString
        {
            get => _dialString;
            set => SetProperty(ref _dialString, value);

        }

        public string AppName
        {
            get => ConfigManager.DisplayInfo.Name;
        }
        public string AppStatus
        {
            get => _appStatus;
            set => SetProperty(ref _appStatus, value);
        }
        public double WindowWidth
        {
            get
            {
                // The default width is capped at the primary screen's working area. For example, a
                // default of 1200 on a 1024-wide area gives 1024. The height below is capped the
                // same way.
                double value = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                if (AppSettings.DefaultWindowWidth > value)
                    return value;
                else
                    return AppSettings.DefaultWindowWidth;
            }
        }

        public double WindowHeight
        {

            get
            {

                double value = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                if (AppSettings.DefaultWindowHeight > value)
                    return value;
                else
                    return AppSettings.DefaultWindowHeight;

            }
        }

        public MainWindowVM(IAppNavigationService appNav, IConfigManager configManager) : base(appNav)
        {

            this.appNav = appNav;
            ConfigManager = configManager;

            // Registers this instance so other view models can set CurrentPanel and Modal through
            // navigation.
            appNav.MainWindow = this;

            DialString = "";
            AppStatus = "";

            // The command takes the dial string as its parameter.
            DialPadCall = new RelayCommand<string>(OnCall);
            DialPadVisible = true;
            DialPadFocus = true;
            ModalCoverVisible = false;
            ViewSignInCommand = new RelayCommand(appNav.ShowSettings);

            configManager.ConfigUpdated += OnConfigUpdated;
            configManager.MinutesUpdated += OnMinutesUpdated;
        }

        void OnCall(string dialString)
        {
            // The same string is passed as both call arguments. The dial string is cleared after
            // the call is started.
            appNav.StartCall(dialString, dialString, DialSource.CallButton);
            DialString = "";
        }

        void OnConfigUpdated()
        {
            // Every computed property that depends on ConfigManager must be named here, or its
            // binding goes stale. Title and AppName are not raised.
            OnPropertyChanged("DialPadVisible");
            OnPropertyChanged("Minutes");
            OnPropertyChanged("MinutesString");
            OnPropertyChanged("DisplayName");
            OnPropertyChanged("PhoneNumber");
            OnPropertyChanged("LoginReminderVisible");
            OnPropertyChanged("UserInfoVisible");
            OnPropertyChanged("UseMinuteCounter");
        }

        void OnMinutesUpdated()
        {
            // Only the balance-based properties change when minutes update.
            OnPropertyChanged("Minutes");
            OnPropertyChanged("MinutesString");
            
        }

    }
}
