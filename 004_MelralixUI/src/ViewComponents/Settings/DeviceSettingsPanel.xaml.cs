using System.Windows.Controls;

namespace Melralix.UI.ViewComponents.Settings
{
    /// <summary>
    /// Interaction logic for DeviceSettingsPanel.xaml
    /// </summary>
    public partial class DeviceSettingsPanel : UserControl
    {
        public DeviceSettingsPanel()
        {
            InitializeComponent();
        }
    }
}
