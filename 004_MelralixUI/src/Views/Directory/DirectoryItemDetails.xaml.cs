/*
 * Code-behind for the directory item details view that only loads its markup and adds no logic in
 * code.
 */
using System.Windows;
using System.Windows.Controls;

using Melralix.Settings;
using Melralix.Video;
using Melralix.UI.Controls;

using Melralix.UI.Video;
using Melralix.UI.ViewComponents;

namespace Melralix.UI.Views.Directory
{
    /// <summary>
    /// Interaction logic for DirectoryItemDetails.xaml
    /// </summary>
    public partial class DirectoryItemDetails : UserControl
	{
        public DirectoryItemDetails()
        {
            InitializeComponent();
        }
    }
}
