/*
 * Declares navigation for the call UI. Each call modal has a settable view-model interface and a
 * get-only concrete view, and the methods move between home, incoming-call and hidden-extra-UI
 * states.
 */
using System.Windows;
using Melralix.UI.ViewComponents;
using Melralix.UI.ViewModels;
using Melralix.UI.Views;

namespace Melralix.UI.Navigation
{
    public interface ICallNavigationService
    {
        ICallModal CallModalVM { get; set; }
        IIncomingCallModal IncomingCallModalVM { get; set; }
        IncomingCallModal IncomingCallModalView { get; }
        CallModal CallModalView { get; }

        void NavigateToHome();
        void NavigateToIncoming();
        void HideExtraCallUI();
    }
}
