/*
 * Persists sign-in details in two places: the user name in the app's local settings, saved on
 * every assignment, and the password in the Windows credential vault under a fixed resource name,
 * keyed by that user name. Set UserName before Password, since the setter stores the password
 * under the current user name.
 */
using Melralix.Settings;
using System;
using Windows.Security.Credentials;

namespace Melralix.UI.Settings
{
    public class LoginCredentials
    {
        private PasswordVault _vault;
        private PasswordVault Vault
        {
            get
            {
                if (_vault == null)
                    _vault = new PasswordVault();
                return _vault;
            }
        }
        private const string RESOURCE = "BravoTor";

        // Properties
        public string UserName
        {
            get
            {
                return LocalSettings.Settings.UserName;
            }
            set
            {
                LocalSettings.Settings.UserName = value;
                LocalSettings.SaveSettings();
            }
        }
        public string Password
        {
            get
            {
                if (!string.IsNullOrEmpty(UserName))
                {
                    try
                    {
                        var passwordCredential = Vault.Retrieve(RESOURCE, UserName);
                        passwordCredential.RetrievePassword();

                        return passwordCredential.Password;
                    }
                    catch (Exception)
                    {
                        // A failed lookup, such as no stored entry, clears the saved user name, so
                        // later reads return an empty string without touching the vault.
                        UserName = "";
                    }
                }
                return "";
            }
            set
            {
                // An empty password removes the one stored under the user name, if there is one.
                if (string.IsNullOrEmpty(value))
                {
                    try
                    {
                        Vault.Remove(Vault.Retrieve(RESOURCE, UserName));
                    }
                    catch (Exception)
                    {
                    }
                    return;
                }
                var passwordCredential = new PasswordCredential(RESOURCE, UserName, value);
                Vault.Add(passwordCredential);
            }
        }
    }
}
