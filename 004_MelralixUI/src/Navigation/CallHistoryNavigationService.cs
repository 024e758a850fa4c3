/*
 * Switches the call history section between its list view and a details view. The list is created
 * lazily on first navigation, while the details view is created with the service and reused, with
 * each NavigateToDetails swapping only its DataContext.
 */
using System.Windows.Controls;
using Melralix.UI.ViewModels;
using Melralix.UI.Views.CallHistory;

namespace Melralix.UI.Navigation
{
    public class CallHistoryNavigationService : ICallHistoryNavigationService
    {
        public ICallHistory CallHistory { get; set; }
        private CallHistoryList _callHistoryList;
        public CallHistoryList CallHistoryList
        {
            get
            {
                if (_callHistoryList == null)
                {
                    _callHistoryList = new CallHistoryList();
                }
                return _callHistoryList;
            }
        }

        public CallHistoryItemDetails CallHistoryItemDetails { get; } = new CallHistoryItemDetails();

        public void NavigateToDetails(CallHistoryItemVM context)
        {
            // The DataContext is set before the view is shown so it never appears bound to the
            // previous item.
            CallHistoryItemDetails.DataContext = context;
            CallHistory.CurrentView = CallHistoryItemDetails;
        }

        public void NavigateToHome()
        {
            CallHistory.CurrentView = CallHistoryList;
        }
    }
}
