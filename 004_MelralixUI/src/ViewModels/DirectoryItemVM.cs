/*
 * Wraps one directory entry for list and details views. Read-only properties forward the entry's
 * fields, and commands call the entry, open its details, return to the current directory or save
 * it through the navigation service. The image is loaded lazily from the entry's image string on
 * first read. Calling an entry that requires login from an anonymous account shows a localized
 * prompt that can lead to settings instead of dialing.
 */
using Melralix.Calling;
using Melralix.Models.Directory;
using Melralix.UI.Enumerations;
using Melralix.UI.Localization;
using Melralix.UI.Navigation;
using Melralix.UI.Settings;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Net;
using System.Net.Cache;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Melralix.UI.ViewModels
{
    public class DirectoryItemVM : ObservableRecipient
    {
        private readonly IAppNavigationService appNav;
        private readonly IConfigManager configManager;
        private readonly IDirectoryNavigationService directoryNav;

        private BitmapImage _image;
        private DirectoryItem model;

        public ICommand CallBusinessCommand { get; set; }
        public ICommand ViewDetailsCommand { get; set; }
        public ICommand BackCommand { get; set; }
        public ICommand SaveContactCommand { get; set; }
        public Uri ImageUri
        {
            get
            {
                // Relative and absolute strings both parse; an unparseable or null string gives
                // null.
                if (Uri.TryCreate(model.ImageString, UriKind.RelativeOrAbsolute, out Uri uri))
                {
                    return uri;
                }
                return null;
            }
        }

        public DirectoryItemVM(DirectoryItem item, IAppNavigationService appNav, IConfigManager configManager, IDirectoryNavigationService directoryNav)
        {
            this.appNav = appNav;
            this.configManager = configManager;
            this.directoryNav = directoryNav;

            model = item;
            CallBusinessCommand = new RelayCommand(CallDirectoryItem);
            ViewDetailsCommand = new RelayCommand(ViewDetails);
            BackCommand = new RelayCommand(NavigateBack);
            // Saves the wrapped model, not this view model.
            SaveContactCommand = new RelayCommand(() => appNav.SaveDirectoryItem(model));
        }

        private void NavigateBack()
        {
            directoryNav.NavigateToCurrentDirectory();
        }
        private void ViewDetails()
        {
            // Passes this instance so the details view binds to the same object.
            directoryNav.NavigateToDetails(this);
        }
        private async void CallDirectoryItem()
        { 
            // Entries flagged LoginRequired cannot be called anonymously. The localized title is
            // formatted with Name, and confirming the prompt opens settings.
            if (model.LoginRequired && configManager.UserType == AccountType.Anonymous)
            {
                string errorTitle = Localization.Localization.GetString(Names.DirectoryCallErrorAnonymousTitle);
                errorTitle = string.Format(errorTitle, Name);
                string errorMessage = Localization.Localization.GetString(Names.DirectoryCallErrorAnonymousMessage);
                string errorButton = Localization.Localization.GetString(Names.DirectoryCallErrorAnonymousButton);
                if (await appNav.ShowMessageWithResult(errorTitle, errorMessage, errorButton))
                {
                    appNav.ShowSettings();
                }
            }
            else
            {
                // Dials the entry's number with its name, tagged with
                // DialSource.SafetyNetDirectory.
                appNav.StartCall(PhoneNumber, Name, DialSource.SafetyNetDirectory);
            }
        }
        public string Name => model.Name;
        public string PhoneNumber => model.PhoneNumber;
        public string CategoryName => model.Category.Name;
        public string StreetAddress => model.StreetAddress;
        public string City => model.City;
        public string ZipCode => model.ZipCode;
        public bool Featured => model.Featured;
        public IBusinessType Type => model.Type;
        public IBusinessCategory Category => model.Category;
        public BitmapImage Image
        {
            get
            {
                // A failed load leaves _image null, so each later read tries the load again.
                if (_image == null)
                {
                    GetImage();
                }

                return _image;
            }
        }

        private void GetImage()
        {
            try
            {
                BitmapImage newImage = new BitmapImage();
                newImage.BeginInit();
                newImage.UriSource = ImageUri;
                // Revalidate has the cache check the server before reusing a stored copy of the
                // image.
                newImage.UriCachePolicy = new RequestCachePolicy(RequestCacheLevel.Revalidate);
                newImage.EndInit();
                _image = newImage;
                // Notifies bindings once the image exists, including when the load started from
                // inside the getter.
                OnPropertyChanged("Image");
            }
            catch (Exception)
            {
                // Any failure while building the image, such as EndInit rejecting a null
                // UriSource, ends here and leaves no image.
                _image = null;
            }
        }
    }
}
