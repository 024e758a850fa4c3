/*
 * Declares the contacts view model: a current view and saving of directory and call-history items.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using Melralix.Models.CallHistory;
using Melralix.Models.Directory;

namespace Melralix.UI.ViewModels
{
    public interface IContacts
    {
        FrameworkElement CurrentView { get; set; }
        void SaveDirectoryItem(IDirectoryItem item);
        void SaveCallHistoryItem(ICallHistoryItem item);
        /// <summary>
        /// Looks up a contact by phone number and returns its view model.
        /// </summary>
        ContactItemVM CheckIfContact(string phoneNumber);

    }
}
