/*
 * Declares the application-wide navigation contract. It bundles the per-area navigation services
 * (directory, contacts, call history, SignMail, call) and the call service with view-model
 * interfaces for the main window, nav bar, modals and panels. Its methods show areas, messages,
 * settings and calls, save items and reset the UI. Several view-model properties are set-only, so
 * they can be assigned through this interface but not read back through it.
 */
using System.Threading.Tasks;
using System.Windows;
using Melralix.Calling;
using Melralix.Models.CallHistory;
using Melralix.Models.Directory;
using Melralix.UI.Enumerations;
using Melralix.UI.Localization;
using Melralix.UI.Services;
using Melralix.UI.ViewModels;
using Melralix.UI.ViewModels.Settings;
using Melralix.UI.Views;

namespace Melralix.UI.Navigation
{
    public interface IAppNavigationService
    {
        IDirectoryNavigationService DirectoryNav { get; set; }
        IContactNavigationService ContactsNav { get; set; }
        ICallHistoryNavigationService CallHistoryNav { get; set; }
        ISignMailNavigationService SignMailNav { get; set; }
        ICallNavigationService CallNav { get; set; }
        ICallService CallService { get; set; }

        //Properties
        IMainWindow MainWindow { get; set; }
        /// <summary>
        /// Set-only, like Contacts, CallHistory, MessageBox and SignMail below, so a caller can
        /// assign it but cannot read it through this interface.
        /// </summary>
        ISettingsModal SettingsModal { set; }
        INavBar NavBar { get; set; }
        IDirectory Directory { get; set; }
        IContacts Contacts { set; }
        ICallHistory CallHistory { set; }
        IMessageBox MessageBox { set; }
        ISignMail SignMail { set; }
        ICallModal CallModal { get; set; }
        PersonalSettingsPanelVM PersonalSettingsPanel { get; }

        // Navigation Methods
        void NavigateToHome();

        // Other Methods
        void ToggleDialPadVisibility(bool visible);
        void ShowDirectory(DirectoryListVM directory);
        void ShowContacts();
        void ShowCallHistory();
        void ShowSignMail();
        void ShowMessage(string title, string message);
        /// <summary>
        /// Unlike ShowMessage, this returns a task whose bool result the caller awaits, and it
        /// takes the confirm button's label.
        /// </summary>
        Task<bool> ShowMessageWithResult(string title, string message, string confirmButtonLabel);
        void ClearModal();
        void ShowSettings();
        void SaveCallHistoryItem(ICallHistoryItem item);
        void SaveDirectoryItem(IDirectoryItem item);
        void ResetUI();
        void ShowAppStatus(string status);
        /// <summary>
        /// Takes the same arguments as ICallService.StartCall, but returns void where that method
        /// returns a bool.
        /// </summary>
        void StartCall(string phoneNumber, string name, DialSource dialSource);
        void StartIncomingCall();
        void ShowIncomingCall(Call call);
        void PlaySignMail(string phoneNumber, int id);

        // NavBar Methods

        void SetSelectedNavItem(NavBarItems item);

        void ShowLoginModal();
        void ShowLoginResult(Names message);



    }
}
