/*
 * Declares the call-history view model: a settable current view and an observable collection of
 * item view models.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Melralix.Models.CallHistory;

namespace Melralix.UI.ViewModels
{
    public interface ICallHistory
    {
        FrameworkElement CurrentView { get; set; }
        ObservableCollection<CallHistoryItemVM> CallHistoryItems { get; }

    }
}
