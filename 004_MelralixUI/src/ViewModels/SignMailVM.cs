/*
 * Holds the sign mail list. On each refresh request it fetches messages, keeps those flagged as
 * media and wraps each one in a SignMailItemVM that points back to this object. The view binds to
 * FilteredMessages, which is rebuilt on every read as a newest-first, search-filtered sequence
 * with day separators placed between the items. Changes to the collection or to the search text
 * raise notifications for FilteredMessages and DeleteAllEnabled. A single lock object guards the
 * collection while it is loaded, filtered and bulk-deleted. SignMailUpdated fires after a load,
 * after a bulk delete and when a row reports a read or a delete.
 */
using Melralix.UI.Localization;
using Melralix.Models.Message;
using Melralix.UI.Navigation;
using Melralix.UI.Settings;
using Melralix.UI.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Melralix.Calling;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;

namespace Melralix.UI.ViewModels
{
    public class SignMailVM : BaseVM, ISignMail
    {
        private IAppNavigationService appNav;
        private readonly IConfigManager configManager;

        private ISignMailNavigationService SignMailNavigation { get; set; }
        private IMessagesService MessagesService { get; set; }

        public event Action SignMailUpdated;

        public ICommand DeleteAllSignMailCommand { get; private set; }

        /// <summary>
        /// C# lock is re-entrant on the same thread. This matters because the bulk delete holds
        /// this lock while it enumerates FilteredMessages, which takes the same lock again.
        /// </summary>
        private object messageItemsLock = new object();
        private ObservableCollection<SignMailItemVM> _messageItems = new ObservableCollection<SignMailItemVM>();
        public ObservableCollection<SignMailItemVM> MessageItems 
        { 
            get { return _messageItems; }
            // The setter moves the CollectionChanged handler from the old collection to the new
            // one, so only the current list drives notifications.
            private set 
            {
                if (_messageItems != null)
                    _messageItems.CollectionChanged -= MessageListChanged;
                SetProperty(ref _messageItems, value); 
                _messageItems.CollectionChanged += MessageListChanged;
                OnPropertyChanged("FilteredMessages");
                OnPropertyChanged("DeleteAllEnabled");
            }
        }

        public IEnumerable<ObservableRecipient> FilteredMessages
        {
            get
            {
                // The lock sits inside an iterator, so it is taken when enumeration starts and
                // stays held across each yield until the caller finishes or disposes the
                // enumerator.
                lock (messageItemsLock)
                {
                    // ToList takes a snapshot, so items removed from MessageItems during
                    // enumeration do not disturb the loop.
                    var filtered = MessageItems.OrderByDescending(x => x.Model.Date).ToList();

                    // Filter by search text
                    if (!string.IsNullOrWhiteSpace(SearchText))
                    {
                        // Both sides are lower-cased to make the match case-insensitive. A hit on
                        // either the name or the address keeps the item, so "ann" matches the name
                        // "Joanna".
                        string filterLower = SearchText.ToLower();
                        filtered = filtered.Where(x => x.Name.ToLower().Contains(filterLower) || x.Address.ToLower().Contains(filterLower)).ToList();
                    }

                    // Add separators between sections of different days
                    DateTime startTime = DateTime.Today.AddDays(1);
                    var dateGroups = new HashSet<string>();
                    foreach (SignMailItemVM signMailItem in filtered)
                    {
                        string groupText = TextUtilities.GetDateDividerBarText((int)(startTime - signMailItem.Date).TotalDays);
                        // Because items are sorted newest first, each distinct divider text is
                        // yielded once, just before the first item of its group.
                        if (!dateGroups.Contains(groupText))
                        {
                            dateGroups.Add(groupText);
                            yield return new SeparatorVM(groupText);
                        }
                        yield return signMailItem;
                    }
                }
            }
        }

        private FrameworkElement _currentView;
        public FrameworkElement CurrentView 
        {
            get { return _currentView; }
            set
            {
                // The panel is pushed to the main window before the value is stored and the change
                // is announced.
                appNav.MainWindow.CurrentPanel = value;
                SetProperty(ref _currentView, value);
            }
        }

        private string _searchText;
        public string SearchText
        {
            get { return _searchText; }
            set { 
                SetProperty(ref _searchText, value);
                OnPropertyChanged("FilteredMessages");
                OnPropertyChanged("DeleteAllEnabled");
            }
        }

        public bool DeleteAllEnabled
        {
            get
            {
                // Separators appear only when at least one item passes the filter, so this is true
                // exactly when some item matches the search. Reading this property also updates
                // the button's enabled state.
                bool enabled = FilteredMessages.Count() > 0;
                if (DeleteAllButton is not null)
                {
                    DeleteAllButton.IsEnabled = enabled;
                }
                return enabled;
            }
        }
        public DialogButtonVM DeleteAllButton { get; set; }

        public SignMailVM(IAppNavigationService appNav, ISignMailNavigationService signMailNav, IMessagesService messagesService, IConfigManager configManager) : base(appNav)
        {
            this.appNav          = appNav;
            // Registers this list with the navigation service.
            appNav.SignMail      = this;
            SignMailNavigation   = signMailNav;
            MessagesService      = messagesService;
            this.configManager   = configManager;

            // Create commands
            DeleteAllSignMailCommand = new RelayCommand(OnDeleteAllSignMail);

            // Fetch the sign mail list with each new session
            configManager.RequestRefresh += LoadSignMailItems;
            // A new session both reloads the list and clears the search text. A user-data refresh
            // only reloads.
            configManager.RequestRefresh += ClearUserData;
            configManager.RequestRefreshUserData += LoadSignMailItems;

            // DeleteAllButton is still null while DeleteAllEnabled is evaluated here, so the
            // button starts with the result for the empty list, which is false.
            DeleteAllButton = new DialogButtonVM(DeleteAllEnabled);
        }

        public async void LoadSignMailItems()
        {
            // Fetch sign mail (wait)
            IEnumerable<IMessageItem> messages = await MessagesService.FetchItems();

            lock (messageItemsLock)
            {
                // A null result is treated as a failed fetch and leaves an empty list instead of
                // the old one.
                if (messages == null)
                {
                    Console.WriteLine("Fetch SignMail list failed");
                    MessageItems = new ObservableCollection<SignMailItemVM>();
                    return;
                }

                // Filter for sign mail messages only
                var filtered = messages.Where(i => i.Media).ToList();
                // The new collection is assigned before it is filled, so each Add raises
                // CollectionChanged and refreshes the bound properties.
                MessageItems = new ObservableCollection<SignMailItemVM>();
                foreach (IMessageItem message in filtered)
                {
                    MessageItems.Add(new SignMailItemVM(message, appNav, SignMailNavigation, MessagesService, this, configManager));
                }
            }

            // Listeners are notified outside the lock and only after a successful fetch.
            SignMailUpdated?.Invoke();
        }

        private async void OnDeleteAllSignMail()
        {
            string title = Localization.Localization.GetString(Names.SignMailDeleteAllTitle);
            string message = Localization.Localization.GetString(Names.SignMailDeleteAllMessage);
            string button = Localization.Localization.GetString(Names.SignMailDeleteAllButton);

            if (await appNav.ShowMessageWithResult(title, message, button))
            {
                // Deletion was confirmed, so remove it from the list
                var ids = new List<int>();

                lock (messageItemsLock)
                {
                    // Only items that pass the current search are deleted. Separators are skipped
                    // by the type check.
                    foreach (var item in FilteredMessages)
                    {
                        if (item is SignMailItemVM signMailItem)
                        {
                            ids.Add(signMailItem.Model.ID);
                            // Each removal raises CollectionChanged, so the filtered list and the
                            // Delete All state update as the loop runs.
                            MessageItems.Remove(signMailItem);
                        }
                    }
                }

                // All collected IDs are sent to the server in one call, after the local removal.
                MessagesService.DeleteMessage(ids.ToArray());
                SignMailUpdated?.Invoke();
            }
        }

        private void MessageListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("FilteredMessages");
            OnPropertyChanged("DeleteAllEnabled");
        }

        private void ClearUserData()
        {
            // Going through the setter raises notifications for FilteredMessages and
            // DeleteAllEnabled.
            SearchText = "";
        }

        /// <summary>
        /// Called by rows after a read or a delete, so that SignMailUpdated listeners can refresh.
        /// </summary>
        public void UpdateUnreadSignMail()
        {
            SignMailUpdated?.Invoke();
        }
    }
}
