using System.Windows;
using System.Windows.Controls;

namespace Melralix.UI.Controls
{
    /// <summary>
    /// Interaction logic for StatusMessageUC.xaml
    /// </summary>
    public partial class StatusMessageUC : UserControl
    {
        public string Message
        {
            get { return GetValue(MessageProperty) as string; }
            set { SetValue(MessageProperty, value); }
        }

        /// <summary>
        /// Using a DependencyProperty as the backing store for Message.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(nameof(Message), typeof(string), typeof(StatusMessageUC), new PropertyMetadata(""));

        public StatusMessageUC()
        {
            InitializeComponent();
        }
    }
}
