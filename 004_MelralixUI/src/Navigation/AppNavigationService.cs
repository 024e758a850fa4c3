/*
 * Coordinates application-wide navigation by forwarding requests to the per-section navigation
 * services and by setting state on the main window, nav bar and modal view models. All
 * dependencies are settable properties assigned from outside, and each method uses them without
 * null checks, so they must be set before any method runs. Modals are shown by assigning a view to
 * MainWindow.Modal and removed by ClearModal. Call-related methods pair a CallService action with
 * a CallNav view change.
 */
using System.Threading.Tasks;
using Melralix.Calling;
using Melralix.Models.CallHistory;
using Melralix.Models.Directory;
using Melralix.UI.Enumerations;
using Melralix.UI.Localization;
using Melralix.UI.Services;
using Melralix.UI.ViewModels;
using Melralix.UI.ViewModels.Settings;
using Melralix.UI.Views;
using CommunityToolkit.Mvvm.DependencyInjection;

namespace Melralix.UI.Navigation
{
    public class AppNavigationService : IAppNavigationService
    {
        public IDirectoryNavigationService DirectoryNav { get; set; }
        public IContactNavigationService ContactsNav { get; set; }
        public ICallHistoryNavigationService CallHistoryNav { get; set; }
        public ISignMailNavigationService SignMailNav { get; set; }
        public ICallNavigationService CallNav { get; set; }
        public ICallService CallService { get; set; }

        public IMainWindow MainWindow { get; set; }
        public ISettingsModal SettingsModal { get; set; }
        public INavBar NavBar { get; set; }
        public IDirectory Directory { get; set; }
        public IContacts Contacts { get; set; }
        public ICallHistory CallHistory { get; set; }
        public ISignMail SignMail { get; set; }
        public IMessageBox MessageBox { get; set; }        

        public ICallModal CallModal { get; set; }
        /// <summary>
        /// Resolved from the Ioc container on every access rather than cached, so each use gets
        /// whatever instance the container returns at that moment.
        /// </summary>
        public PersonalSettingsPanelVM PersonalSettingsPanel 
        { 
            get
            {
                return Ioc.Default.GetService<PersonalSettingsPanelVM>();
            }     
        }
        
        public void NavigateToHome()
        {
            // Replaces the nav bar's view with a newly created NavigationBar each time, so any
            // state held by the previous instance is dropped.
            NavBar.CurrentView = new NavigationBar();
        }

        public void ToggleDialPadVisibility(bool visible)
        {
            MainWindow.DialPadVisible = visible;
        }

        public void ShowDirectory(DirectoryListVM directory)
        {
            // The nav bar selection is set before navigating so the highlighted tab matches the
            // directory being shown.
            NavBar.SelectedItem = NavBarItems.Directory;
            DirectoryNav.NavigateToDirectory(directory);
        }

        public void ShowContacts()
        {
            ContactsNav.NavigateToHome();
        }

        public void ShowCallHistory()
        {
            CallHistoryNav.NavigateToHome();
        }

        public void ShowSignMail()
        {
            SignMailNav.NavigateToHome();
        }

        public void ShowMessage(string title, string message)
        {
            MessageBox.Title = title;
            MessageBox.Message = message;
            // The label is reset to "OK" because ShowMessageWithResult may have left a custom
            // label on the shared MessageBox.
            MessageBox.ConfirmButtonLabel = "OK";
            MainWindow.Modal = MessageBox.View;
        }

        public async Task<bool> ShowMessageWithResult(string title, string message, string confirmButtonLabel = "OK")
        {
            MessageBox.Title = title;
            MessageBox.Message = message;
            MessageBox.ConfirmButtonLabel = confirmButtonLabel;
            MainWindow.Modal = MessageBox.View;
            // The modal is shown before awaiting, so the task completes only after the user
            // responds to the visible message box.
            return await MessageBox.CreateConfirmTask();
        }

        public void ClearModal()
        {
            MainWindow.Modal = null;
        }

        public virtual void ShowSettings()
        {
            PersonalSettingsPanel.IsModal = false;
            PersonalSettingsPanel.UpdatePanel();
            // CurrentPanel is cleared first so that assigning PersonalSettings is a change even
            // when it was already the current panel.
            SettingsModal.CurrentPanel = null;
            SettingsModal.CurrentPanel = SettingsModal.PersonalSettings;
            MainWindow.Modal = SettingsModal.View;
        }

        public void ResetUI()
        {
            NavBar.SelectedItem = NavBarItems.Directory;
            // Returns to the default directory and clears any partially typed dial string.
            DirectoryNav.NavigateToDirectory(Directory.DefaultDirectory);
            MainWindow.DialString = "";
        }

        public void SaveDirectoryItem(IDirectoryItem item)
        {
            // Directory items are saved through the contacts navigation service, whereas call
            // history items below go straight to the Contacts view model.
            ContactsNav.SaveDirectoryItem(item);
        }

        public void SaveCallHistoryItem(ICallHistoryItem item)
        {
            Contacts.SaveCallHistoryItem(item);
        }

        public void ShowAppStatus(string status)
        {
            MainWindow.AppStatus = status;
        }

        public void StartCall(string phoneNumber, string name, DialSource dialSource)
        {
            // The call view is shown only when CallService accepted the call; a rejected dial,
            // such as calling one's own mailbox, leaves navigation unchanged.
            if(CallService.StartCall(phoneNumber, name, dialSource))
            {
                CallNav.NavigateToHome();
            }
        }

        public void StartIncomingCall()
        {
            CallNav.NavigateToHome();
        }

        public void ShowIncomingCall(Call call)
        {
            // The call argument is not used here; the incoming view reads its data through its own
            // view model.
            CallNav.NavigateToIncoming();
        }

        public void PlaySignMail(string phoneNumber, int id)
        {
            // The SignMail playback call is started first, then the extra call controls are hidden
            // before the call view is shown.
            CallService.PlaySignMail(phoneNumber, id);
            CallNav.HideExtraCallUI();
            CallNav.NavigateToHome();
        }

        public void SetSelectedNavItem(NavBarItems item)
        {
            NavBar.SelectedItem = item;
        }

        public void ShowLoginModal()
        {
            PersonalSettingsPanel.IsModal = true;
            PersonalSettingsPanel.UpdatePanel();
            // Unlike ShowSettings, the personal settings panel itself becomes the modal, with
            // IsModal true, rather than being hosted inside the settings modal view.
            MainWindow.Modal = SettingsModal.PersonalSettings;
        }

        public void ShowLoginResult(Names message)
        {
            PersonalSettingsPanel.LogInResult = Localization.Localization.GetString(message);
        }
    }
}
