using System;
using System.Linq;
using System.Windows.Media.Imaging;
using Melralix.UI.ViewModels;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Melralix.UI.Services
{
    /// <summary>
    /// Grabs directory or contact items to display
    /// in the call history or call page.
    /// </summary>
    public class ItemDataService
    {
        /// <summary>
        /// Shared directory view model, taken from the Ioc container; its update event invalidates
        /// the cached directory lookup.
        /// </summary>
        private readonly DirectoryVM directory;
        private readonly ContactsVM contacts;

        public event Action DirectoryItemsUpdated;
        public event Action ContactsUpdated;

        /// <summary>
        /// The display name and address describe the party currently shown; UpdateInfo replaces
        /// them and forces both lookups to run again.
        /// </summary>
        private string displayName;
        private string address;
        /// <summary>
        /// Each checked flag records whether the matching lookup has run for the current address,
        /// so lookups run at most once until the address changes or the source reports new data.
        /// </summary>
        private bool checkedDirectory;
        private DirectoryItemVM directoryItem;
        private bool checkedContacts;
        private ContactItemVM contact;
        public ContactItemVM Contact { get { return contact; } }

        public bool IsContact
        {
            // Reading IsContact may trigger the contact lookup, whereas Contact returns the cached
            // value without looking anything up.
            get { CheckContacts(); return contact != null; }
        }

        public ItemDataService(string displayName, string address)
        {
            this.displayName = displayName;
            this.address = address;
            // Both view models come from the Ioc container, and this service subscribes to their
            // change events for its whole lifetime.
            directory = Ioc.Default.GetService<DirectoryVM>();
            directory.DirectoryItemsUpdated += OnDirectoryItemsUpdated;
            contacts = Ioc.Default.GetService<ContactsVM>();
            contacts.ContactsChanged += OnContactsChanged;
        }

        public void UpdateInfo(string displayName, string address)
        {
            this.displayName = displayName;
            this.address = address;
            checkedDirectory = false;
            checkedContacts = false;
        }

        public string GetBestName()
        {
            // Names are chosen in this order: contact display name, non-empty directory name,
            // non-blank display name, then the address with SIP parts removed. The directory is
            // searched only when no contact matches.
            CheckContacts();
            if (contact != null)
            {
                return contact.Name.Display;
            }
            else
            {
                CheckDirectory();
                if (directoryItem != null && !string.IsNullOrEmpty(directoryItem.Name))
                {
                    return directoryItem.Name;
                }
                if (!string.IsNullOrWhiteSpace(displayName))
                {
                    return displayName;
                }
                return StripSipUri(address);
            }
        }

        public BitmapImage GetBestImage()
        {
            CheckContacts();
            // A contact without an image falls back to the directory image, and to null if neither
            // has one.
            if (contact != null && contact.Image != null)
            {
                return contact.Image;
            }
            else
            {
                return GetDirectoryImage();
            }
        }

        public BitmapImage GetDirectoryImage()
        {
            CheckDirectory();
            if (directoryItem != null && directoryItem.Image != null)
            {
                return directoryItem.Image;
            }
            else
            {
                return null;
            }
        }

        public static string StripSipUri(string sipUri)
        {
            // For example "sip:1234@host" becomes "1234" and "5678" is returned unchanged. Only
            // the text before the first "@" is kept.
            if (sipUri.StartsWith("sip:"))
            {
                sipUri = sipUri.Substring(4);
            }
            if (sipUri.Contains('@'))
            {
                sipUri = sipUri.Split('@')[0];
            }
            return sipUri;
        }

        private void CheckDirectory()
        {
            if (!checkedDirectory)
            {
                checkedDirectory = true;
                // The flag is set before the lookup, so a null result is cached as "not a
                // directory item" until the flag is reset.
                directoryItem = directory.CheckIfDirectoryItem(address);
            }
        }

        private void CheckContacts()
        {
            if (!checkedContacts)
            {
                checkedContacts = true;
                contact = contacts.CheckIfContact(address);
            }
        }

        private void OnDirectoryItemsUpdated()
        {
            // Only the flag is cleared here; the new lookup runs lazily on the next name or image
            // request after listeners are notified.
            checkedDirectory = false;
            DirectoryItemsUpdated?.Invoke();
        }

        private void OnContactsChanged()
        {
            // Clearing the flag makes the next contact query look the address up again against the
            // changed contacts.
            checkedContacts = false;
            ContactsUpdated?.Invoke();
        }
    }
}
