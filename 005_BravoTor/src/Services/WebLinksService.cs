/*
 * Supplies fixed web addresses and a support mail address as constant strings, so every getter
 * returns the same literal on each call.
 */
using Melralix.UI.Services;

namespace BravoTor.Services
{
    /// <summary>
    /// Provides links used by the MainWindow.
    /// </summary>
    class WebLinksService : IWebLinksService
    {
        /// <summary>
        /// The hideLogin and hideBack flags sit after the hash fragment, so the browser does not
        /// send them to the server and the page's own script reads them.
        /// </summary>
        public string RegisterLink { get => "https://service.relay-portal.example/web/#/registration?hideLogin=true&hideBack=true"; }
        public string ForgotPasswordLink { get => "https://service.relay-portal.example/web/#/resetpassword?hideLogin=true&hideBack=true"; }
        public string HelpLink { get => "https://www.relay-portal.example/contact/"; }
        public string PrivacyPolicyLink { get => "https://www.relay-portal.example/privacy-policy"; }
        public string CustomerService { get => "customer.service@relay-portal.example"; }
    }
}
