/*
 * Defines the read-write shape of the account configuration, so services and their consumers can
 * depend on it instead of on the Configuration class. Every member is a get/set property. The list
 * properties are exposed as List<string> or List<ICredential>, so callers can change them in place
 * as well as replace them.
 */
using System.Collections.Generic;
using System.Net;

namespace Melralix.Models.Configuration
{
  public interface IConfiguration
  {
    string Version { get; set; }
    string LifeTime { get; set; }
    string DisplayName { get; set; }
    string PhoneNumber { get; set; }
    string ProviderDomain { get; set; }
    string MWI { get; set; }
    string SignMail { get; set; }
    string Contacts { get; set; }
    string UserSettings { get; set; }
    string UserCallHistory { get; set; }
    string Messages { get; set; }
    string UserContacts { get; set; }
    string UserBlackList { get; set; }
    /// <summary>
    /// An implementation chooses whether these lists start empty or null; Configuration starts all
    /// of them empty, while another implementation might leave them null.
    /// </summary>
    List<string> IceServers { get; set; }
    List<ICredential> Credentials { get; set; }
    List<string> SIPRoute { get; set; }
    List<string> VisibleTabs { get; set; }
    List<string> VisibleSettingsGroups { get; set; }
    string DefaultTab { get; set; }
    string VideoCodec { get; set; }
    string AudioCodec { get; set; }
    string TextCodec { get; set; }
    List<string> OutboundCallType { get; set; }
    int UserProfile { get; set; }
    bool UseMinuteCounter { get; set; }
    bool RestrictCallToServiceContacts { get; set; }
    bool AnonymousUser { get; set; }
    string APNsTeamID { get; set; }
    bool GeoLocTracUserLocation { get; set; }
    bool GeoLocSendOnEmergencyCall { get; set; }
    bool DisableADVMediaSettings { get; set; }
    bool EnableEncryption { get; set; }
    bool UseEncryption { get; set; }
    bool EnableEnforceEncryption { get; set; }
    bool UseEnforceEncryption { get; set; }
    bool EnableIce { get; set; }
    bool UseIce { get; set; }
    bool EnableStun { get; set; }
    bool UseStun { get; set; }
    bool EnableTurn { get; set; }
    bool UseTurn { get; set; }
    bool EnableRTPRange { get; set; }
    bool UseRTPRange { get; set; }
    int RegistrationLifetime { get; set; }
    bool UseNumericAddress { get; set; }

    /// <summary>
    /// Because it is part of the contract, every implementation must carry the HTTP status of the
    /// response alongside the settings.
    /// </summary>
    HttpStatusCode ResponseCode { get; set; }
  }
}
