/*
 * Contract for setting and clearing account and SIP credentials, clearing registration, setting a
 * default URL and toggling auto-reject.
 */
namespace Melralix.Models.Auth
{
  public interface IAuthService
  {
    void SetCredentials(string userName, string password);
    void SetSipCredentials(string userName, string password, string providerDomain);
    void ClearRegistration();
    void ClearCredentials();
    void SetDefaultURL(string url);
    void AutoRejectSet(bool enabled);
  }
}
