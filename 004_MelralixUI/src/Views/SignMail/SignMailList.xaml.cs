/*
 * Code-behind that only loads the video mail list's markup; it adds no logic in code.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melralix.UI.Views.SignMail
{
    /// <summary>
    /// Interaction logic for SignMailList.xaml
    /// </summary>
    public partial class SignMailList : UserControl
    {
        public SignMailList()
        {
            InitializeComponent();
        }
    }
}
