/*
 * Code-behind for the in-call dial pad control; the constructor only loads the markup, which holds
 * one button.
 */
using System.Windows;
using System.Windows.Controls;
using Melralix.UI.Threads;
using Melralix.UI.ViewModels;

namespace Melralix.UI.ViewComponents
{
    public partial class DialPadInCallUC : UserControl
    {
        public DialPadInCallUC()
        {
            InitializeComponent();
        }
    }
}
