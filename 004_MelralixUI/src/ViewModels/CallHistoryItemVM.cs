/*
 * Wraps one call history record for display and for the actions a user can take on it. Model
 * fields pass straight through, but the display name, image and contact button text come from an
 * ItemDataService built from the record's name and address, and they are re-announced when that
 * service reports directory or contact updates. The commands call back, open details, go home,
 * delete or open the contact editor. Delete asks for confirmation, then hands the record's ID to
 * the owning CallHistoryVM's DeleteItemsTask and navigates home.
 */
using System;
using System.Windows.Input;
using System.Windows.Media.Imaging;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using Melralix.Models.CallHistory;
using Melralix.UI.Enumerations;
using Melralix.UI.Navigation;
using Melralix.UI.Services;
using Melralix.UI.Settings;
using Melralix.UI.Localization;
using Melralix.Calling;

namespace Melralix.UI.ViewModels
{
    public class CallHistoryItemVM : ObservableRecipient
    {
        private readonly IAppNavigationService appNav;
        private readonly CallHistoryVM callHistory;
        private readonly ICallHistoryNavigationService callHistoryNav;
        private readonly IConfigManager configManager;

        /// <summary>
        /// Built from the model's display name and remote address; it supplies the best name, the
        /// best image and the matching contact, if any.
        /// </summary>
        private readonly ItemDataService itemDataService;

        public CallHistoryItem Model { get; private set; }

        public ICommand CallBackCommand { get; set; }
        public ICommand ViewDetailsCommand { get; set; }
        public ICommand BackCommand { get; set; }
        public ICommand DeleteItemCommand { get; set; }
        public ICommand ContactCommand { get; set; }

        public int ID => Model.ID;
        public DateTime CreatedTimeStamp => Model.CreatedTimeStamp;

        /// <summary>
        /// Read from itemDataService rather than Model.DisplayName, so the value can change after
        /// construction; the two update handlers below raise the change notification.
        /// </summary>
        public string DisplayName => itemDataService.GetBestName();
        public string RemoteAddress => Model.RemoteAddress;
        public string Peer => Model.Peer;
        public bool Outgoing => Model.Outgoing;
        public string CallType => Model.CallType;
        public string Side => Model.Side;
        public int Duration => Model.Duration;

        public BitmapImage Image => itemDataService.GetBestImage();

        public bool ContactsAvailable => configManager.AllowContacts;
        /// <summary>
        /// Switches between the view-contact and add-contact strings depending on whether
        /// itemDataService matched the remote address to a contact; OnContactsUpdated re-announces
        /// it.
        /// </summary>
        public string ContactButtonText
            => itemDataService.IsContact ? Localization.Localization.GetString(Names.CallHistoryButtonViewContact) : Localization.Localization.GetString(Names.CallHistoryButtonAddContact);

        public CallHistoryItemVM(CallHistoryItem callHistoryItem, CallHistoryVM callHistory, IAppNavigationService appNav, ICallHistoryNavigationService callHistoryNav, IConfigManager configManager)
        {
            this.appNav = appNav;
            this.callHistory = callHistory;
            this.callHistoryNav = callHistoryNav;
            this.configManager = configManager;

            Model = callHistoryItem;
            CallBackCommand = new RelayCommand(CallBack);
            ViewDetailsCommand = new RelayCommand(ViewDetails);
            BackCommand = new RelayCommand(NavigateBack);
            DeleteItemCommand = new RelayCommand(DeleteItem);
            ContactCommand = new RelayCommand(ContactPressed);

            // Created after Model is assigned because both arguments read from Model; the update
            // events are subscribed straight away so later directory or contact loads refresh the
            // bound values.
            itemDataService = new ItemDataService(Model.DisplayName, RemoteAddress);
            itemDataService.DirectoryItemsUpdated += OnDirectoryItemsUpdated;
            itemDataService.ContactsUpdated += OnContactsUpdated;
        }

        private void NavigateBack()
        {
            callHistoryNav.NavigateToHome();
        }

        private void ViewDetails()
        {
            callHistoryNav.NavigateToDetails(this);
        }

        private void CallBack()
        {
            appNav.StartCall(RemoteAddress, DisplayName, DialSource.History);
        }

        private async void DeleteItem()
        {
            string title = Localization.Localization.GetString(Names.CallHistoryDeleteConfirmTitle);
            string message = Localization.Localization.GetString(Names.CallHistoryDeleteConfirmMessage);
            string buttonText = Localization.Localization.GetString(Names.CallHistoryDeleteConfirmButton);

            // The localized title's placeholders get the display name and the timestamp in the
            // current culture's short date and time pattern ("g").
            title = string.Format(title, DisplayName, Model.CreatedTimeStamp.ToString("g"));

            // Nothing is deleted unless the user confirms. DeleteItemsTask is not awaited, so
            // navigation home happens as soon as the item is removed locally, before the server
            // replies.
            if (await appNav.ShowMessageWithResult(title, message, buttonText))
            {
                var ids = new int[] { Model.ID };
                callHistory.DeleteItemsTask(ids);
                NavigateBack();
            }
        }

        /// <summary>
        /// The Contacts tab is selected first in both cases, then either the matched contact's
        /// details open or the record is passed on so a new contact can be made from it.
        /// </summary>
        private void ContactPressed()
        {
            appNav.SetSelectedNavItem(NavBarItems.Contacts);
            if (itemDataService.IsContact)
            {
                itemDataService.Contact.ViewDetails();
            }
            else
            {
                appNav.SaveCallHistoryItem(Model);
            }
        }

        /// <summary>
        /// Directory updates can change the name and image but not whether this is a contact, so
        /// the button text is not raised here.
        /// </summary>
        private void OnDirectoryItemsUpdated()
        {
            OnPropertyChanged("Image");
            OnPropertyChanged("DisplayName");
        }

        private void OnContactsUpdated()
        {
            OnPropertyChanged("Image");
            OnPropertyChanged("ContactButtonText");
            OnPropertyChanged("DisplayName");
        }
    }
}
