/*
 * Derives SIP account details from the configuration manager's current configuration, read afresh
 * on every access. The password comes from the credential whose realm equals the provider domain,
 * else the first whose realm is not the one excluded name, else the user's sign-in password. With
 * no configuration, the user name and domain are empty.
 */
using Melralix.Models.Configuration;
using System.Linq;

namespace Melralix.UI.Settings
{
    public class SIPCredentials
    {
        readonly IConfigManager configManager;

        IConfiguration Config { get { return configManager.Config; } }

        // Properties
        public string UserName
        {
            get
            {
                if (Config is null)
                    return "";
                return Config.PhoneNumber;
            }
        }
        public string Password
        {
            get
            {
                if (Config != null)
                {
                    // Example: with credentials only for the excluded realm and for realm B while
                    // the domain is C, B's password is used; with only the excluded realm present,
                    // the sign-in password is used.
                    ICredential cred = Config.Credentials.FirstOrDefault(x => x.Realm == Config.ProviderDomain);
                    if (cred != null)
                        return cred.Password;

                    cred = Config.Credentials.FirstOrDefault(x => x.Realm != "RUERealm");
                    if (cred != null)
                        return cred.Password;
                }

                return configManager.LoginCredentials.Password;
            }
        }
        public string ProvderDomain
        {
            get
            {
                if (Config is null)
                    return "";

                return Config.ProviderDomain;
            }
        }

        // Constructors
        public SIPCredentials(IConfigManager configManager)
        {
            this.configManager = configManager;
        }
    }
}
