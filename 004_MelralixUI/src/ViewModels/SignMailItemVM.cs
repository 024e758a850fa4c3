/*
 * Wraps one fetched message as a row of the sign mail list. Address, date and unread state are
 * read straight from the model, while the display name and picture come from an ItemDataService
 * built from the model's name and address. Commands pass playback, detail view, back navigation,
 * deletion and call-back to the navigation and message services. Playing or deleting also changes
 * the owning SignMailVM: deleting removes this row from its MessageItems, and both ask it to raise
 * SignMailUpdated. So each row has to be created with the list that holds it.
 */
using Melralix.UI.Localization;
using Melralix.Models.Message;
using Melralix.UI.ViewModels;
using Melralix.UI.Navigation;
using Melralix.UI.Services;
using Melralix.UI.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Melralix.Calling;

namespace Melralix.UI.ViewModels
{
    public class SignMailItemVM : ObservableRecipient
    {
        private readonly IAppNavigationService appNav;
        private readonly ISignMailNavigationService signMailNav;
        private readonly IMessagesService messagesService;
        private readonly SignMailVM signMail;
        private readonly IConfigManager configManager;

        public ICommand PlaySignMailCommand { get; private set; }
        public ICommand ViewDetailsCommand { get; private set; }
        public ICommand BackCommand { get; private set; }
        public ICommand DeleteSignMailCommand { get; private set; }
        public ICommand CallBackCommand { get; private set; }

        private ItemDataService itemDataService;

        public IMessageItem Model { get; set; }
        /// <summary>
        /// Name and Image are looked up again on every read, so they change only when the service
        /// events below raise notifications for them.
        /// </summary>
        public string Name { get { return itemDataService.GetBestName(); } }
        public BitmapImage Image { get { return itemDataService.GetBestImage(); } }
        public string Address  { get { return Model.Address; } }
        public DateTime Date { get { return Model.Date; } }
        public bool Unread { get { return Model.Unread; } }

        public SignMailItemVM(IMessageItem message, IAppNavigationService appNav, ISignMailNavigationService signMailNav, IMessagesService messagesService, SignMailVM signMail, IConfigManager configManager)
        {
            this.appNav          = appNav;
            this.signMailNav     = signMailNav;
            this.messagesService = messagesService;
            this.signMail        = signMail;
            this.configManager   = configManager;

            Model = message;

            // Create commands
            PlaySignMailCommand  = new RelayCommand(OnPlaySignMail);
            ViewDetailsCommand   = new RelayCommand(OnViewDetails);
            BackCommand          = new RelayCommand(OnBack);
            DeleteSignMailCommand = new RelayCommand(OnDeleteSignMail);
            CallBackCommand      = new RelayCommand(OnCallBack);

            // Address reads Model.Address, so Model must be set before this line. The two
            // subscriptions let lookups that finish later refresh the row's Name and Image.
            itemDataService = new ItemDataService(Model.Name, Address);
            itemDataService.DirectoryItemsUpdated += OnItemDataUpdated;
            itemDataService.ContactsUpdated += OnItemDataUpdated;
        }

        private void OnViewDetails()
        {
            signMailNav.NavigateToDetails(this);
        }

        private void OnPlaySignMail()
        {
            // The server, the local model and the bound Unread flag are all cleared before
            // playback starts. The parent then raises SignMailUpdated so its listeners can
            // refresh.
            messagesService.MarkRead(Model.ID);
            Model.Unread = false;
            OnPropertyChanged("Unread");
            appNav.PlaySignMail(Model.Address, Model.ID);
            signMail.UpdateUnreadSignMail();
        }

        private void OnBack()
        {
            signMailNav.NavigateToHome();
        }

        private async void OnDeleteSignMail()
        {
            // The localized title holds a format placeholder that takes the display name.
            string title = string.Format(Localization.Localization.GetString(Names.SignMailDeleteTitle), Name);
            string message = Localization.Localization.GetString(Names.SignMailDeleteMessage);
            string button = Localization.Localization.GetString(Names.SignMailDeleteButton);

            // If the dialog returns false, nothing is deleted and the view stays as it is.
            if (await appNav.ShowMessageWithResult(title, message, button))
            {
                // Deletion was confirmed, so remove it from the list
                int[] ids = { Model.ID };
                messagesService.DeleteMessage(ids);
                // Removing the row from the parent collection raises its CollectionChanged, which
                // rebuilds the filtered list. The view then leaves the detail page before the
                // parent notifies its listeners.
                signMail.MessageItems.Remove(this);
                OnBack();
                signMail.UpdateUnreadSignMail();
            }
        }

        private void OnCallBack()
        {
            appNav.StartCall(Model.Address, Model.Name, DialSource.SignMail);
        }

        /// <summary>
        /// Raised by either directory or contact updates. It makes bindings re-read both computed
        /// properties.
        /// </summary>
        private void OnItemDataUpdated()
        {
            OnPropertyChanged("Image");
            OnPropertyChanged("Name");
        }
    }
} 
