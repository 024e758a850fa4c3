/*
 * Declares navigation inside the call-history area, between its home view and one item's details.
 */
using System.Windows;
using Melralix.UI.ViewModels;
using Melralix.UI.Views.Contacts;

namespace Melralix.UI.Navigation
{
    public interface ICallHistoryNavigationService
    {

        ICallHistory CallHistory { get; set; }
        void NavigateToDetails(CallHistoryItemVM context);
        void NavigateToHome();
    }
}
