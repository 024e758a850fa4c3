/*
 * Declares navigation inside the contacts area, between the list and one contact's details. It
 * exposes both concrete views and saving of directory and call-history items.
 */
using System.Windows;
using Melralix.Models.CallHistory;
using Melralix.Models.Directory;
using Melralix.UI.ViewModels;
using Melralix.UI.Views.Contacts;

namespace Melralix.UI.Navigation
{
    public interface IContactNavigationService
    {

        IContacts Contacts { get; set; }
        ContactList ContactListUserControl { get; }
        ContactItemDetails ContactItemDetails { get; }
        void NavigateToDetails(ContactItemVM context);
        void NavigateToHome();
        /// <summary>
        /// These two save methods have the same signatures as those on IContacts.
        /// </summary>
        void SaveDirectoryItem(IDirectoryItem item);
        void SaveCallHistoryItem(ICallHistoryItem item);
    }
}
