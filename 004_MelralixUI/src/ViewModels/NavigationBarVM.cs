/*
 * Backs the navigation bar. Its commands mark the selected section, clear the directory's current
 * list, and ask appNav to show contacts, history, messages or settings. It toggles dial pad
 * visibility and video privacy, and shares the camera state with the call modal. Missed-call and
 * unread-message badges are computed from CallHistoryVM and SignMailVM on each read and refreshed
 * by their update events. Tab availability comes from config and is refreshed on ConfigUpdated.
 * The directory view model is resolved from the Ioc container, and its Directories collection is
 * exposed unchanged.
 */
using Melralix.Settings;
using Melralix.UI.Enumerations;
using Melralix.UI.Localization;
using Melralix.UI.Navigation;
using Melralix.Video;

using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Melralix.UI.ViewModels
{
    public class NavigationBarVM : BaseVM, INavBar
    {
        IAppNavigationService appNav;
        UI.Settings.IConfigManager configManager;
        IDirectory directory;

        public ICommand DialPadToggle { get; private set; }
        public ICommand CameraToggle { get; private set; }
        public ICommand ShowDirectory { get; private set; }
        public ICommand ShowContacts { get; private set; }
        public ICommand ShowCallHistory { get; private set; }
        public ICommand ShowSignMail { get; private set; }
        public ICommand ShowSettings { get; private set; }


        FrameworkElement _background;
        public FrameworkElement Background
        {
            get { return _background; }
            set { SetProperty(ref _background, value); }
        }


        FrameworkElement _currentView;
        public FrameworkElement CurrentView
        {
            get { return _currentView; }
            set { SetProperty(ref _currentView, value); }
        }

        bool _dialPadCrossedOut;
        public bool DialPadCrossedOut
        {
            get { return _dialPadCrossedOut; }
            set { SetProperty(ref _dialPadCrossedOut, value); }
        }
        
        bool _cameraCrossedOut;
        public bool CameraCrossedOut
        {
            get { return _cameraCrossedOut; }
            set { SetProperty(ref _cameraCrossedOut, value); }
        }

        public bool ContactsAvailable
        {
            get => configManager.IsVisibleTab(VisibleTabs.Contacts);
        }
        public bool HistoryAvailable
        {
            get => configManager.IsVisibleTab(VisibleTabs.History);
        }

        public bool SignMailAvailable
        {
            get => configManager.IsVisibleTab(VisibleTabs.Messages);
        }

        public bool DialPadAvailable
        {
            get => configManager.IsVisibleTab(VisibleTabs.Dialer);
        }

        CallHistoryVM callHistory;
        SignMailVM signMail;

        public int MissedCallCount
        {
            get
            {
                // The last-viewed time is stored as ticks and turned back into a DateTime here.
                DateTime lastViewed = new DateTime(LocalSettings.LastViewedMissedCalls);
                // Counts incoming calls with zero duration created strictly after the last view.
                // For example, with a last view at 10:00, such a call at 10:05 counts, while one
                // at 9:55 or an outgoing call does not.
                return callHistory
                    .CallHistoryItems
                    .Where(x => x.Outgoing == false && x.Duration == 0 && DateTime.Compare(x.CreatedTimeStamp, lastViewed) > 0)
                    .ToList().Count;
            }
        }

        public int UnreadSignMailCount
        {
            get
            {
                // Counts only messages whose Unread flag is true, and is recomputed on each read.
                return signMail.MessageItems.Where(x => x.Unread == true).ToList().Count;
            }
        }


        NavBarItems _selectedItem;



        public NavBarItems SelectedItem
        {
            get { return _selectedItem; }
            set { SetProperty(ref _selectedItem, value); }
        }

        public ObservableCollection<DirectoryListVM> Directories
        {
            // Passes through the DirectoryVM's own collection. This relies on LoadDirectoryVM
            // having set directory, which the constructor does.
            get { return directory.Directories; }
        }

        public NavigationBarVM(IAppNavigationService appNav, 
                                UI.Settings.IConfigManager configManager, 
                                CallHistoryVM callHistory, 
                                SignMailVM signMail ) : base(appNav)
        {

            this.appNav = appNav;
            this.configManager = configManager;
            appNav.NavBar = this;
            this.callHistory = callHistory;
            this.signMail = signMail;
            


            ShowContacts = new RelayCommand(OnShowContacts);
            ShowCallHistory = new RelayCommand(OnShowCallHistory);
            ShowSignMail = new RelayCommand(OnShowSignMail);
            ShowSettings = new RelayCommand(OnShowSettings);
            DialPadToggle = new RelayCommand(OnDialPadToggle);
            CameraToggle =new RelayCommand(OnCameraToggle);
            DialPadCrossedOut = false;
            // The camera icon starts from the saved video-privacy setting.
            CameraCrossedOut = LocalSettings.Settings.VideoPrivacy;

            LoadDirectoryVM();

            configManager.ConfigUpdated += OnConfigUpdated;
            callHistory.CallHistoryUpdated += OnHistoryUpdated;
            signMail.SignMailUpdated += OnSignMailUpdated;
        }

        private void OnDialPadToggle()
        {
            // Crossed out means hidden, so the negated flag is passed as visibility. For example,
            // the first press sets crossed out to true and passes false.
            DialPadCrossedOut = !DialPadCrossedOut;
            appNav.ToggleDialPadVisibility(!DialPadCrossedOut);
        }
        private void OnCameraToggle()
        {
            // The new state is saved and mirrored to the call modal's camera icon and to video
            // capture, keeping all three in step.
            CameraCrossedOut = !CameraCrossedOut;
            LocalSettings.Settings.VideoPrivacy = CameraCrossedOut;
            LocalSettings.SaveSettings();
            appNav.CallModal.CameraCrossedOut = CameraCrossedOut;
            VideoCaptureManager.Instance.SetVideoPrivacy(CameraCrossedOut);
        }

        private void OnShowContacts()
        {
            SelectedItem = NavBarItems.Contacts;
            // Clears the directory selection so no directory list stays selected while another
            // section is shown.
            directory.CurrentDirectory = null;
            appNav.ShowContacts();
        }

        private void OnShowCallHistory()
        {
            SelectedItem = NavBarItems.History;
            directory.CurrentDirectory = null;
            appNav.ShowCallHistory();
            
            // Opening history marks every call up to now as seen, saves that time, and re-raises
            // the badge, which then drops to 0 for existing calls.
            LocalSettings.LastViewedMissedCalls = DateTime.Now.Ticks;
            LocalSettings.SaveSettings();
            OnPropertyChanged(nameof(MissedCallCount));
        }

        private void OnShowSignMail()
        {
            SelectedItem = NavBarItems.SignMail;
            directory.CurrentDirectory = null;
            appNav.ShowSignMail();
        }

        /// <summary>
        /// Opening settings leaves SelectedItem and the directory selection as they were.
        /// </summary>
        private void OnShowSettings()
        {
            appNav.ShowSettings();
        }

        void OnConfigUpdated()
        {
            OnPropertyChanged("ContactsAvailable");
            OnPropertyChanged("HistoryAvailable");
            OnPropertyChanged("SignMailAvailable");
            OnPropertyChanged("DialPadAvailable");

        }

        void OnHistoryUpdated()
        {
            OnPropertyChanged(nameof(MissedCallCount));
        }

        void OnSignMailUpdated()
        {
            OnPropertyChanged(nameof(UnreadSignMailCount));
        }

        void LoadDirectoryVM()
        {
            // The directory is resolved once from the container, and its update events are hooked
            // at that time.
            if (directory == null)
            {
                directory = Ioc.Default.GetService<DirectoryVM>();
                directory.DirectoryNamesUpdated += OnDirectoryNamesUpdated;
                directory.DirectoryItemsUpdated += OnDirectoryItemsUpdated;

            }
        }

        /// <summary>
        /// Both directory events raise the same property, so the bound list re-reads the whole
        /// collection.
        /// </summary>
        void OnDirectoryItemsUpdated()
        {
            OnPropertyChanged("Directories");
        }

        void OnDirectoryNamesUpdated()
        {
            OnPropertyChanged("Directories");

        }

      
    }
}
