using System.Runtime.CompilerServices;
using System.Windows;
using Melralix.Models.SignMail;

namespace Melralix.UI.ViewModels
{
    public interface ISignMail
    {
        FrameworkElement CurrentView { get; set; }
        void UpdateUnreadSignMail();
    }
}
