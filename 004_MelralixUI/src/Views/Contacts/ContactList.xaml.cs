/*
 * Contact list view code-behind; constructing it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Melralix.UI.Views.Contacts;

/// <summary>
/// Interaction logic for ContactList.xaml
/// </summary>
public partial class ContactList : UserControl
{
	public ContactList()
	{
		InitializeComponent();
	}
}
