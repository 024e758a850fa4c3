/*
 * Code-behind that only loads the navigation bar's markup; the view adds no logic in code.
 */
using Melralix.UI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Melralix.UI.Views
{
    /// <summary>
    /// Interaction logic for NavigationBar.xaml
    /// </summary>
    public partial class NavigationBar : UserControl
    {
        public NavigationBar()
        {
            InitializeComponent();
        }
    }
}
