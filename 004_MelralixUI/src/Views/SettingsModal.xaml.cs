/*
 * Code-behind that only loads the settings modal's markup; the view adds no logic of its own in
 * code.
 */
using Melralix.UI.Controls;
using System.Windows.Controls;

namespace Melralix.UI.Views
{
    /// <summary>
    /// Interaction logic for SettingsModal.xaml
    /// </summary>
    public partial class SettingsModal : UserControl
	{
        public SettingsModal()
        {
            InitializeComponent();
        }
    }
}
