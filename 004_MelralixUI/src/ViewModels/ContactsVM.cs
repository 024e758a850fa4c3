/*
 * Keeps the contact list loaded from the contacts service and exposes a name-sorted, searchable
 * view of it. It registers itself with the navigation service and reloads on each configuration
 * refresh. Saving and deleting change the list in place and raise ContactsChanged. Three entry
 * points open the details editor on a new, unsaved contact: a blank one, one built from a
 * directory entry and one built from a call history record. CheckIfContact finds a contact by dial
 * string after both sides pass through ItemDataService.StripSipUri.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using CommunityToolkit.Mvvm.Input;

using Melralix.UI.Navigation;
using Melralix.UI.Settings;
using Melralix.Models.Contact;
using Melralix.Models.CallHistory;
using Melralix.Models.Directory;

namespace Melralix.UI.ViewModels
{
    public class ContactsVM : BaseVM, IContacts
    {
        IContactNavigationService contactsNav;
        IContactsService contactsService;
        IAppNavigationService appNav;

        private ObservableCollection<ContactItemVM> _contactItems = new ObservableCollection<ContactItemVM>();
        private FrameworkElement _currentView = null;
        private string _searchText = null;

        public event Action ContactsChanged;

        public ICommand AddContactCommand { get; private set; }

        public ObservableCollection<ContactItemVM> ContactItems
        {
            get => _contactItems;
            // Moves the change handler to the new collection. Unlike the call history list, this
            // setter does not raise FilteredContacts, so LoadContactItems raises it itself.
            private set
            {
                // Stop watching for changes on the old list
                if (_contactItems != null)
                    _contactItems.CollectionChanged -= ContactsListChanged;

                SetProperty(ref _contactItems, value);
                
                // Set up to look for changes on the new list
                _contactItems.CollectionChanged += ContactsListChanged;
            }
        }

        public FrameworkElement CurrentView
        {
            get => _currentView;
            set
            {
                appNav.MainWindow.CurrentPanel = value;
                SetProperty(ref _currentView, value);
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                SetProperty(ref _searchText, value);
                OnPropertyChanged("FilteredContacts");
            }
        }

        public ContactsVM(IAppNavigationService appNav, IContactNavigationService contactsNav, IContactsService contactsService, IConfigManager configManager) : base(appNav)
        {
            this.appNav = appNav;

            appNav.Contacts = this;

            this.contactsNav = contactsNav;
            this.contactsService = contactsService;

            AddContactCommand = new RelayCommand(AddContact);

            configManager.RequestRefresh += LoadContactItems;
            configManager.RequestRefresh += ClearUserData;
        }

        /// <summary>
        /// The list is replaced before the null check, so a failed fetch leaves an empty contact
        /// list behind.
        /// </summary>
        public async void LoadContactItems()
        {
            var items = await contactsService.FetchList();
            ContactItems = new ObservableCollection<ContactItemVM>();

            if (items == null)
            {
                Console.WriteLine("Fetch contacts list failed");
                return;
            }

            // Stop watching for changes on the list
            ContactItems.CollectionChanged -= ContactsListChanged;

            foreach (var item in items)
            {
                var contactItemVM = new ContactItemVM(item, this, appNav, contactsNav, contactsService);
                ContactItems.Add(contactItemVM);
            }

            // Set up to look for changes again
            ContactItems.CollectionChanged += ContactsListChanged;

            // The filtered contacts wouldn't know that the item list had changed
            OnPropertyChanged("FilteredContacts");
        }

        /// <summary>
        /// Only saving and deleting raise ContactsChanged; a full reload does not.
        /// </summary>
        public void SaveContactItem(IContactItem contact)
        {
            var contactVM = new ContactItemVM(contact, this, appNav, contactsNav, contactsService);
            ContactItems.Add(contactVM);
            // The contacts list change event doesn't fire in this case
            OnPropertyChanged("FilteredContacts");
            ContactsChanged?.Invoke();
        }

        public void DeleteContactItem(ContactItemVM contactVM)
        {
            ContactItems.Remove(contactVM);
            // The contacts list change event doesn't fire in this case
            OnPropertyChanged("FilteredContacts");
            ContactsChanged?.Invoke();
        }

        /// <summary>
        /// The new contact is both the view model's model and its ModelCopy. Nothing is added to
        /// ContactItems here; only SaveContactItem adds to the list.
        /// </summary>
        public void AddContact()
        {
            var contact = new ContactItem();
            var contactVM = new ContactItemVM(contact, this, appNav, contactsNav, contactsService);
            contactVM.ModelCopy = contact;
            contactsNav.NavigateToDetails(contactVM);
        }

        public void SaveDirectoryItem(IDirectoryItem item)
        {
            // Name = { First = ... } is a nested object initializer: it sets First on the Name
            // object the new ContactItem already holds instead of assigning a new Name. The number
            // is stored with the Sip type.
            var contact = new ContactItem()
            {
                Name = { First = item.Name },
                PhoneNumber = new PhoneNumber(PhoneNumberType.Sip, item.PhoneNumber)
            };

            var contactVM = new ContactItemVM(contact, this, appNav, contactsNav, contactsService);
            contactVM.ModelCopy = contact;
            contactsNav.NavigateToDetails(contactVM);
        }

        public void SaveCallHistoryItem(ICallHistoryItem item)
        {
            // Same construction as for a directory entry, with the call's display name as the
            // first name and its remote address as the SIP number.
            var contact = new ContactItem()
            {
                Name = { First = item.DisplayName },
                PhoneNumber = new PhoneNumber(PhoneNumberType.Sip, item.RemoteAddress)
            };

            var contactVM = new ContactItemVM(contact, this, appNav, contactsNav, contactsService);
            contactVM.ModelCopy = contact;
            contactsNav.NavigateToDetails(contactVM);
        }

        private void ContactsListChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Filtered contacts wouldn't know the list changed
            OnPropertyChanged("FilteredContacts");
        }

        /// <summary>
        /// Returns null if the station is not in our contact list
        /// </summary>
        public ContactItemVM CheckIfContact(string dialString)
        {
            // Both the dial string and each stored number pass through StripSipUri before an
            // exact, case-sensitive comparison. The scan is linear and returns the first match in
            // list order.
            string strippedDialString = Services.ItemDataService.StripSipUri(dialString);

            foreach (var contact in ContactItems)
            {
                if (Services.ItemDataService.StripSipUri(contact.PhoneNumber.Number) == strippedDialString)
                {
                    return contact;
                }
            }

            return null;
        }

        /// <summary>
        /// Rebuilt on each enumeration and sorted by display name with the default string comparer.
        /// A blank search yields every contact; otherwise it yields contacts whose name or number
        /// contains the search text, ignoring case.
        /// </summary>
        public IEnumerable<ContactItemVM> FilteredContacts
        {
            get
            {
                var sortedItems = ContactItems.OrderBy(x => x.Name.Display).ToList();

                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    foreach (var contact in sortedItems)
                        yield return contact;
                }
                else
                {
                    string filterLower = SearchText.ToLower();
                    foreach (var contact in sortedItems)
                    {
                        if (contact.Name.Display.ToLower().Contains(filterLower) || contact.PhoneNumber.Number.ToLower().Contains(filterLower))
                        {
                            yield return contact;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a full refresh; setting through the property also re-announces FilteredContacts.
        /// </summary>
        private void ClearUserData()
        {
            SearchText = "";
        }
    }
}
