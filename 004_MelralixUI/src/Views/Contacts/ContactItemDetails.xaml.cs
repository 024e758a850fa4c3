/*
 * Code-behind for the contact details view; the constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Melralix.UI.Views.Contacts;

/// <summary>
/// Interaction logic for ContactItemDetails.xaml
/// </summary>
public partial class ContactItemDetails : UserControl
{
	public ContactItemDetails()
	{
		InitializeComponent();
	}
}
