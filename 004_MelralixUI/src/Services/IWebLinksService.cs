/*
 * Exposes five read-only link strings, such as registration, help and privacy policy.
 */
namespace Melralix.UI.Services
{
    public interface IWebLinksService
    {
        string RegisterLink { get; }
        string ForgotPasswordLink { get; }
        string HelpLink { get; }
        string PrivacyPolicyLink { get; }
        string CustomerService { get; }
    }
}
