/*
 * Code-behind that only loads the directory list's markup; it adds no logic in code.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melralix.UI.Views.Directory
{
    /// <summary>
    /// Interaction logic for DirectoryList.xaml
    /// </summary>
    public partial class DirectoryList : UserControl
    {
        public DirectoryList()
        {
            InitializeComponent();
        }
    }
}
