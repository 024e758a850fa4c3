/*
 * Call history list view code-behind; construction only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Melralix.UI.Views.CallHistory;

/// <summary>
/// Interaction logic for CallHistoryList.xaml
/// </summary>
public partial class CallHistoryList : UserControl
{
	public CallHistoryList()
	{
		InitializeComponent();
	}
}
