/*
 * Switches the contacts section between the contact list and a contact details view, and forwards
 * save requests for directory and call history items to the Contacts view model. Both views are
 * created lazily on first access and then reused; details navigation swaps only the DataContext of
 * the single details view. Contacts must be assigned before any method runs.
 */
using System.Windows.Controls;
using Melralix.Models.CallHistory;
using Melralix.Models.Directory;
using Melralix.UI.ViewModels;
using Melralix.UI.Views.Contacts;

namespace Melralix.UI.Navigation
{
    public class ContactNavigationService : IContactNavigationService
    {
        public IContacts Contacts { get; set; }
        private ContactList _contactListUserControl;
        private ContactItemDetails _contactItemDetails;
        public ContactList ContactListUserControl
        {
            get
            {
                if (_contactListUserControl == null)
                {
                    _contactListUserControl = new ContactList();
                }
                return _contactListUserControl;
            }
        }

        public ContactItemDetails ContactItemDetails
        {
            get
            {
                if (_contactItemDetails == null)
                {
                    _contactItemDetails = new ContactItemDetails();
                }
                return _contactItemDetails;
            }
        }

        public void NavigateToDetails(ContactItemVM context)
        {
            // The DataContext is set before the view is shown so it is not briefly bound to the
            // previously viewed contact.
            ContactItemDetails.DataContext = context;
            Contacts.CurrentView = ContactItemDetails;
        }

        public void NavigateToHome()
        {
            Contacts.CurrentView = ContactListUserControl;
        }

        public void SaveDirectoryItem(IDirectoryItem item)
        {
            // Only forwards; how the item is stored is decided by the Contacts view model.
            Contacts.SaveDirectoryItem(item);
        }

        public void SaveCallHistoryItem(ICallHistoryItem item)
        {
            Contacts.SaveCallHistoryItem(item);
        }
    }
}
