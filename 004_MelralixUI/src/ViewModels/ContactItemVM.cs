/*
 * Wraps one contact model for display and editing. Edits go to ModelCopy, a copy of the model that
 * is taken when details open and discarded on going back, while the display properties read the
 * model itself. Saving cleans and validates the copy, then sends it to the contacts service as an
 * edit or as an addition, depending on whether this view model is already in the ContactsVM list.
 * After that it hands the copy to ContactsVM and navigates home. The photo is decoded lazily from
 * base64, with the ItemDataService directory image as the fallback.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Melralix.UI.Services;
using Melralix.UI.Navigation;
using Melralix.Models.Contact;
using Melralix.Calling;

namespace Melralix.UI.ViewModels;

/// <summary>
/// A ViewModel class that provides data to the view and commands to alter the model.
/// </summary>
public class ContactItemVM : ObservableRecipient
{
	//Not editable
	/// <summary>
	/// The command that starts calling.
	/// </summary>
	public System.Windows.Input.ICommand CallCommand { get; set; }

	/// <summary>
	/// The command that shows details about thie contact.
	/// </summary>
	public System.Windows.Input.ICommand ViewDetailsCommand { get; set; }

	/// <summary>
	/// The command that hides that shows details about this contact while this contact is already being viewed.
	/// </summary>
	public System.Windows.Input.ICommand BackCommand { get; set; }

	/// <summary>
	/// The command that deletes this contact.
	/// </summary>
	public System.Windows.Input.ICommand DeleteItemCommand { get; set; }

	/// <summary>
	/// The command that saves changes made to this contact.
	/// </summary>
	public System.Windows.Input.ICommand SaveCommand { get; set; }

	private readonly IAppNavigationService appNav;
	private readonly ContactsVM contacts;
	private readonly IContactNavigationService contactsNav;
	private readonly IContactsService contactsService;
	private ItemDataService itemDataService;

	/// <summary>
	/// A copy of the model that is to be edited before public values are changed.
	/// </summary>
	public IContactItem ModelCopy { get; set; }
	/// <summary>
	/// This is the contact as it was loaded; ID, Name, DisplayName and PhoneNumber read from it,
	/// never from ModelCopy.
	/// </summary>
	private IContactItem model;

	/// <summary>
	/// Verifies if the ContactItem exists in the list of contacts.
	/// </summary>
	public bool IsStoredContact => contacts.ContactItems.Contains(this);

	//Editable
	/// <summary>
	/// The ID of the contact.
	/// </summary>
	public int ID => model.ID;

	/// <summary>
	/// The name of the contact.
	/// </summary>
	public Name Name => model.Name;

	/// <summary>
	/// The name of the contact in one value.
	/// </summary>
	public string DisplayName => model.Name.Display;

	/// <summary>
	/// The contact number specified for the contact.
	/// </summary>
	public PhoneNumber PhoneNumber => model.PhoneNumber;

	//Other
	/// <summary>
	/// The image for the contact, if it exists.
	/// </summary>
	public BitmapImage Image
	{
		get
		{
			// Cached after the first read: a blank Photo uses the directory image, and otherwise
			// GetImage decodes the photo. If decoding fails, GetImage clears Photo and returns
			// null, so the next read falls back to the directory image.
			_image ??= (string.IsNullOrWhiteSpace(model.Photo) ? itemDataService.GetDirectoryImage() : GetImage());
			return _image;
		}
	}

	private BitmapImage _image;

	/// <summary>
	/// Constructor for ContactItemVM.
	/// </summary>
	/// <param name="contactItem">The ContactItem model.</param>
	/// <param name="contacts">The ContactsVM.</param>
	/// <param name="appNav">The navigation service for app related navigation.</param>
	/// <param name="contactsNav">The navigation service for contact related navigation.</param>
	/// <param name="contactsService">The service for contacts.</param>
	public ContactItemVM(IContactItem contactItem, ContactsVM contacts, IAppNavigationService appNav, IContactNavigationService contactsNav, IContactsService contactsService)
	{
		this.appNav = appNav;
		this.contacts = contacts;
		this.contactsNav = contactsNav;
		this.contactsService = contactsService;

		model = contactItem;
		// Fills model.Name.Display before the model is copied and handed to ItemDataService, so
		// both see the composed name.
		CalculateNameValues(model);
		ModelCopy = model.Copy();

		itemDataService = new(model.Name.Display, model.PhoneNumber.Number);
		itemDataService.DirectoryItemsUpdated += OnDirectoryItemsUpdated;

		CallCommand = new RelayCommand(CallContact);
		ViewDetailsCommand = new RelayCommand(ViewDetails);
		BackCommand = new RelayCommand(NavigateBack);
		DeleteItemCommand = new RelayCommand(DeleteContact);
		SaveCommand = new RelayCommand(SaveContact);
	}

	private void NavigateBack()
	{
		// Re-copying discards unsaved edits. The ModelCopy setter raises no change event, so the
		// notification is raised explicitly.
		ModelCopy = model.Copy();
		OnPropertyChanged(nameof(ModelCopy));
		contactsNav.NavigateToHome();
	}

	/// <summary>
	/// Navigates to the ContactItemDetails view.
	/// </summary>
	public void ViewDetails()
	{
		ModelCopy = model.Copy();
		// A fresh copy per visit means edits in the details view touch only ModelCopy; Display is
		// recomputed on that copy.
		CalculateNameValues(ModelCopy);
		OnPropertyChanged(nameof(ModelCopy));
		contactsNav.NavigateToDetails(this);
	}

	private void CallContact()
	{
		// Dials the model's number and name, not any unsaved edits in ModelCopy.
		appNav.StartCall(model.PhoneNumber.Number, model.Name.Display, DialSource.Contact);
	}

	private async void DeleteContact()
	{
		string title = Localization.Localization.GetString(Localization.Names.ContactDeleteConfirmTitle);
		string message = Localization.Localization.GetString(Localization.Names.ContactDeleteConfirmMessage);
		string button = Localization.Localization.GetString(Localization.Names.ContactDeleteConfirmButton);

		bool result = await appNav.ShowMessageWithResult(title, message, button);

		// Nothing changes unless the user confirms the dialog.
		if (!result)
		{
			return;
		}

		HttpStatusCode? deleted = await contactsService.DeleteItem(model.ID);

		// Only an OK status counts as success; a null result or any other status leaves the list
		// unchanged and shows the error message.
		if (deleted is HttpStatusCode.OK)
		{
			contacts.DeleteContactItem(this);
			NavigateBack();
			return;
		}

		string errorTitle = Localization.Localization.GetString(Localization.Names.ContactDeleteErrorTitle);
		string errorMessage = Localization.Localization.GetString(Localization.Names.ContactDeleteErrorMessage);

		appNav.ShowMessage(errorTitle, errorMessage);
	}

	private async void SaveContact()
	{
		string errorMessage;

		// Cleaning runs before validation, so the checks see the re-encoded fields. Name.First,
		// Name.Last and PhoneNumber.Number must not be null, because Encoding.GetBytes throws on a
		// null string.
		CleanContact(ModelCopy);

		if (!IsContactValid(ModelCopy, out errorMessage))
		{
			string title = Localization.Localization.GetString(Localization.Names.ContactAddErrorTitle);

			appNav.ShowMessage(title, errorMessage);
			return;
		}

		HttpStatusCode? editResult;

		// A view model already in the ContactsVM list is edited through the service; otherwise the
		// copy is sent as a new contact.
		if (IsStoredContact)
		{
			editResult = await contactsService.EditItem(ModelCopy);

			if (editResult is not HttpStatusCode.OK)
			{
				string title = Localization.Localization.GetString(Localization.Names.ContactEditErrorTitle);
				string message = Localization.Localization.GetString(Localization.Names.ContactEditErrorMessage);

				appNav.ShowMessage(title, message);
				return;
			}

			// After a successful edit this view model leaves the list; the saved copy is then
			// handed to contacts.SaveContactItem below.
			contacts.ContactItems.Remove(this);
		}
		else
		{
			// The object the service returns, cast to ContactItem, replaces ModelCopy so later
			// steps use it; null means the add failed.
			ContactItem saved = (ContactItem)await contactsService.AddItem(ModelCopy);
			if (saved is null)
			{
				string title = Localization.Localization.GetString(Localization.Names.ContactAddErrorTitle);
				string message = Localization.Localization.GetString(Localization.Names.ContactAddErrorGeneric);

				appNav.ShowMessage(title, message);
				return;
			}

			ModelCopy = saved;
		}

		// Display must be recomputed before ItemDataService.UpdateInfo so that it receives the
		// edited name.
		CalculateNameValues(ModelCopy);
		itemDataService.UpdateInfo(ModelCopy.Name.Display, ModelCopy.PhoneNumber.Number);

		contacts.SaveContactItem(ModelCopy);
		NavigateBack();
	}

	/// <summary>
	/// Builds Display as the trimmed First, a space, then Last. For example, First " Ann " and Last
	/// "Lee" give "Ann Lee", and a blank First gives just "Lee".
	/// </summary>
	private void CalculateNameValues(IContactItem contact)
	{
		IName name = contact.Name;
		StringBuilder sb = new();
		sb.Append(AddSpace(name.First));
		sb.Append(name.Last);
		name.Display = sb.ToString();
	}

	private string GetIntial(string name)
	{
		return string.IsNullOrWhiteSpace(name) == true ? "" : name.Substring(0, 1);
	}

	private string AddSpace(string name)
	{
		return string.IsNullOrWhiteSpace(name) == true ? "" : $"{name.Trim()} ";
	}

	private bool IsContactValid(IContactItem contact, out string errorMessage)
	{
		if (contact is null)
		{
			errorMessage = Localization.Localization.GetString(Localization.Names.ContactAddErrorNull);
			return false;
		}

		if (string.IsNullOrWhiteSpace(contact.PhoneNumber.Number))
		{
			errorMessage = Localization.Localization.GetString(Localization.Names.ContactAddErrorPhoneNumber);
			return false;
		}

		// When neither name is set, the number becomes First; for example, blank names with number
		// 555 later display as 555.
		if (string.IsNullOrWhiteSpace(contact.Name.First) && string.IsNullOrWhiteSpace(contact.Name.Last))
		{
			contact.Name.First = contact.PhoneNumber.Number;
		}

		errorMessage = "";
		return true;
	}

	private BitmapImage GetImage()
	{
		try
		{
			BitmapImage image = new();
			image.BeginInit();
			image.StreamSource = new MemoryStream(Convert.FromBase64String(model.Photo));
			image.EndInit();

			// A non-square image is decoded again with SourceRect cropping a top-left square whose
			// side is the smaller pixel dimension, so 400x300 pixels becomes 300x300. SourceRect
			// has to be set between BeginInit and EndInit, which is why a second decode is needed.
			if (image.Width != image.Height)
			{
				int smallestWidth = Math.Min(image.PixelWidth, image.PixelHeight);

				image = new();
				image.BeginInit();
				image.SourceRect = new(0, 0, smallestWidth, smallestWidth);
				image.StreamSource = new MemoryStream(Convert.FromBase64String(model.Photo));
				image.EndInit();
			}

			_image = image;
			OnPropertyChanged(nameof(Image));
			return _image;
		}
		catch (Exception)
		{
			// Clearing Photo means the next Image read takes the directory image instead of
			// retrying the decode.
			_image = null; //If photo could not be gotten, remove it
			model.Photo = "";
			return null;
		}
	}

	private static void CleanContact(IContactItem contact)
	{
		contact.Name.First = RemoveNonStandardCharacters(contact.Name.First);
		contact.Name.Last = RemoveNonStandardCharacters(contact.Name.Last);
		contact.PhoneNumber.Number = RemoveNonStandardCharacters(contact.PhoneNumber.Number);
	}

	/// <summary>
	/// This function cleans up a given string 
	/// by encoding it with the ISO-8859-8 code page and decoding the bytes with the same code page.
	/// </summary>
	/// <returns> The re-encoded string. </returns>
	public static string RemoveNonStandardCharacters(string field)
	{
		// Text the code page holds, ASCII and Hebrew, comes through unchanged; for example, "555 123"
		// stays "555 123".
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		byte[] bytes = Encoding.GetEncoding("ISO-8859-8").GetBytes(field);
		return Encoding.GetEncoding("ISO-8859-8").GetString(bytes);
	}

	private void OnDirectoryItemsUpdated()
	{
		OnPropertyChanged(nameof(Image));
	}
}
