/*
 * Switches the call and incoming-call modals to their views, creating each view once on first use
 * and reusing it afterwards.
 */
using Melralix.UI.Enumerations;
using Melralix.UI.ViewModels;
using Melralix.UI.Views;
using Melralix.UI.ViewComponents;

namespace Melralix.UI.Navigation
{
    public class CallNavigationService : ICallNavigationService
    {
        public ICallModal CallModalVM { get; set; }
        public IIncomingCallModal IncomingCallModalVM { get; set; }

        private CallModal _callModal;
        public CallModal CallModalView
        {
            get
            {
                if (_callModal == null)
                {
                    _callModal = new CallModal();
                }
                return _callModal;
            }
        }
        private IncomingCallModal _incomingCallModal;
        public IncomingCallModal IncomingCallModalView
        {
            get
            {
                if(_incomingCallModal == null)
                {
                    // Creation is marshalled to the UI dispatcher because this getter can be
                    // reached when an incoming call is reported from a non-UI thread, and WPF
                    // controls must be created on the UI thread.
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        _incomingCallModal = new IncomingCallModal();
                    });
                }
                return _incomingCallModal;
            }
        }

        public void NavigateToHome()
        {
            // Unlike the incoming view, the call modal view is created on whatever thread first
            // reads CallModalView.
            CallModalVM.CurrentView = CallModalView;
        }

        public void NavigateToIncoming()
        {
            IncomingCallModalVM.CurrentView = IncomingCallModalView;
        }
        public void HideExtraCallUI()
        {
            // Only turns off call UI visibility; NavigateToHome does not turn it back on.
            CallModalVM.CallUIVisible = false;
        }
    }
}
