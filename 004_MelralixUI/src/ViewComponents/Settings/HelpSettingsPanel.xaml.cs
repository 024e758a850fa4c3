/*
 * Code-behind for a settings panel with no behaviour of its own; its constructor only loads the
 * markup.
 */
using System.Windows.Controls;

namespace Melralix.UI.ViewComponents.Settings
{
    /// <summary>
    /// Interaction logic for HelpSettingsPanel.xaml
    /// </summary>
    public partial class HelpSettingsPanel : UserControl
    {
        public HelpSettingsPanel()
        {
            InitializeComponent();
        }
    }
}
