/*
 * Declares a message box view model with title, message, confirm label, a confirm-mode flag and a
 * get-only view.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;

namespace Melralix.UI.ViewModels
{
    public interface IMessageBox
    {
        string Title { get; set; }
        string Message { get; set; }
        string ConfirmButtonLabel { get; set; }
        bool IsConfirm { get; set; }
        FrameworkElement View { get; }

        /// <summary>
        /// Returns a task whose bool result the caller awaits for the user's answer.
        /// </summary>
        Task<bool> CreateConfirmTask();
    }
}
