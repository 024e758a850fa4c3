/*
 * Code-behind for the video mail details view that only loads its markup and adds no logic in
 * code.
 */
using System.Windows;
using System.Windows.Controls;

using Melralix.Settings;
using Melralix.Video;
using Melralix.UI.Controls;

using Melralix.UI.Video;
using Melralix.UI.ViewComponents;

namespace Melralix.UI.Views.SignMail
{
    /// <summary>
    /// Interaction logic for SignMailDetails.xaml
    /// </summary>
    public partial class SignMailDetails : UserControl
	{
        public SignMailDetails()
        {
            InitializeComponent();
        }
    }
}
