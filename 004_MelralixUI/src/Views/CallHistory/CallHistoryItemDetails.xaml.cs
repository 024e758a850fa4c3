/*
 * Call history item details view code-behind; construction only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace Melralix.UI.Views.CallHistory;

/// <summary>
/// Interaction logic for CallHistoryItemDetails.xaml
/// </summary>
public partial class CallHistoryItemDetails : UserControl
{
	public CallHistoryItemDetails()
	{
		InitializeComponent();
	}
}
