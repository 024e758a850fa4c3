/*
 * Declares the SignMail view model: a current view and an unread update.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace Melralix.UI.ViewModels
{
    public interface ISignMail
    {
        FrameworkElement CurrentView { get; set; }
        void UpdateUnreadSignMail();
    }
}
