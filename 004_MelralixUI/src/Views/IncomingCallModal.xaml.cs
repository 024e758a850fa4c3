/*
 * Loads this control's XAML-defined content and adds no behavior of its own.
 */
using System.Windows.Controls;

namespace Melralix.UI.Views
{
    public partial class IncomingCallModal : UserControl
    {
        public IncomingCallModal()
        {
            InitializeComponent();
        }
    }
}
