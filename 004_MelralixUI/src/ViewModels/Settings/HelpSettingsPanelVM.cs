/*
 * Shows the app version in the help settings panel and offers commands to open the help and
 * privacy policy links or call customer service. Links and the number come from IWebLinksService,
 * and the call is started through IAppNavigationService.
 */
using Melralix.Calling;
using Melralix.UI.Navigation;
using Melralix.UI.Services;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Input;

namespace Melralix.UI.ViewModels.Settings
{
    public class HelpSettingsPanelVM : BaseVM
    {
        private readonly IWebLinksService webLinksService;

        private readonly IAppNavigationService appNav;

        public ICommand HelpCommand { get; private set; }
        public ICommand PrivacyPolicyCommand { get; private set; }
        public ICommand CallCustomerServiceCommand { get; private set; }

        private string _version;
        public string Version
        {
            get => _version;
            set => SetProperty(ref _version, value);
        }

        public HelpSettingsPanelVM(IAppNavigationService appNav,
                                   IWebLinksService webLinksService)
        {
            this.appNav = appNav;
            this.webLinksService = webLinksService;
            HelpCommand = new RelayCommand(Help);
            PrivacyPolicyCommand = new RelayCommand(PrivacyPolicy);
            CallCustomerServiceCommand = new RelayCommand(CallCustomerService);
            // Read once at construction from the entry assembly, so the text reflects the running
            // executable and not this library.
            Version = Assembly.GetEntryAssembly().GetName().Version.ToString();
        }

        private void Help()
        {
            // UseShellExecute is set so the link string is handed to the shell and opens in the
            // default handler, such as the browser, instead of being run as a program.
            Process.Start(new ProcessStartInfo(webLinksService.HelpLink) { UseShellExecute = true });
        }
        private void PrivacyPolicy()
        {
            Process.Start(new ProcessStartInfo(webLinksService.PrivacyPolicyLink) { UseShellExecute = true });
        }
        private void CallCustomerService()
        {
            // The customer service number is dialled with a fixed display name and is recorded as
            // coming from the dial pad.
            appNav.StartCall(webLinksService.CustomerService, "Customer Service", DialSource.DialPad);
        }

    }
}
