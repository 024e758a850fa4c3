/*
 * Code-behind that only loads the message box modal's markup, adding no logic.
 */
using System.Windows.Controls;

namespace Melralix.UI.Views
{
    /// <summary>
    /// Interaction logic for MessageBoxModal.xaml
    /// </summary>
    public partial class MessageBoxModal : UserControl
    {
        public MessageBoxModal()
        {
            InitializeComponent();
        }
    }
}
