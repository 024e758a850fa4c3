/*
 * Declares the configuration and account manager. It holds a settable configuration, the call
 * balance, credentials, account type, feature and display-info services, and several derived
 * read-only flags. Loading and refreshing user data are asynchronous and report success as a bool,
 * and the HTTP status of the configuration fetch is kept in ConfigFetchResponse.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Melralix.Models.CallBalance;
using Melralix.Models.Configuration;
using Melralix.UI.Enumerations;
using Melralix.UI.Services;

namespace Melralix.UI.Settings
{
    public interface IConfigManager
    {
        IConfiguration Config { get; set; }
        ICallBalanceItem CallBalance { get; }
        bool LoggedOut { get; set; }
        AccountType UserType { get; }
        HttpStatusCode ConfigFetchResponse { get; }
        bool AllowContacts { get; }
        LoginCredentials LoginCredentials { get; }
        SIPCredentials SIPCredentials { get; }
        IAvailableFeaturesService AvailableFeatures { get; }
        IDisplayInfoService DisplayInfo { get; }

        bool NeedLogin { get; }

        bool UseMinuteCounter { get; }

        Task<bool> LoadConfig();
        Task<bool> RefreshUserData();
        /// <summary>
        /// Clearing the user is separate from setting LoggedOut, which is its own settable flag.
        /// </summary>
        void ClearUser();
        void SetDefaultURL();
        void SetSavedCredentials();
        void RefreshCallBalance();
        void SetUserDataTimerEnabled(bool isEnabled);
        bool IsVisibleTab(VisibleTabs tab);
        /// <summary>
        /// All four events are parameterless Action events, so they carry no data to subscribers.
        /// </summary>
        event Action ConfigUpdated;
        event Action MinutesUpdated;
        event Action RequestRefresh;
        event Action RequestRefreshUserData;
    }
}
