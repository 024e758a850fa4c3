/*
 * Carries the account configuration as one mutable object. It holds service endpoints and names as
 * strings, lists of ICE servers, credentials, SIP routes, visible tabs, settings groups and
 * outbound call types, codec names, feature flags, and the HTTP status of the response that
 * produced it. The constructor creates every list empty, so on a new instance each list can be
 * enumerated or appended to before any is assigned.
 */
using System.Collections.Generic;
using System.Net;

namespace Melralix.Models.Configuration
{
  public class Configuration : IConfiguration
  {
    public string Version { get; set; }
    public string LifeTime { get; set; }
    public string DisplayName { get; set; }
    public string PhoneNumber { get; set; }
    public string ProviderDomain { get; set; }
    public string MWI { get; set; }
    public string SignMail { get; set; }
    public string Contacts { get; set; }
    public string UserSettings { get; set; }
    public string UserCallHistory { get; set; }
    public string Messages { get; set; }
    public string UserContacts { get; set; }
    public string UserBlackList { get; set; }
    public List<string> IceServers { get; set; }
    public List<ICredential> Credentials { get; set; }
    public List<string> SIPRoute { get; set; }
    public List<string> VisibleTabs { get; set; }
    public List<string> VisibleSettingsGroups { get; set; }
    public string DefaultTab { get; set; }
    public string VideoCodec { get; set; }
    public string AudioCodec { get; set; }
    public string TextCodec { get; set; }
    public List<string> OutboundCallType { get; set; }
    public bool RestrictCallToServiceContacts { get; set; }
    public int UserProfile { get; set; }
    public bool UseMinuteCounter { get; set; }
    public bool AnonymousUser { get; set; }
    public string APNsTeamID { get; set; }
    public bool GeoLocTracUserLocation { get; set; }
    public bool GeoLocSendOnEmergencyCall { get; set; }
    public bool DisableADVMediaSettings { get; set; }
    /// <summary>
    /// From here on, each feature comes as an Enable/Use pair of independent booleans; nothing in
    /// this class links them, so setting one leaves the other unchanged.
    /// </summary>
    public bool EnableEncryption { get; set; }
    public bool UseEncryption { get; set; }
    public bool EnableEnforceEncryption { get; set; }
    public bool UseEnforceEncryption { get; set; }
    public bool EnableIce { get; set; }
    public bool UseIce { get; set; }
    public bool EnableStun { get; set; }
    public bool UseStun { get; set; }
    public bool EnableTurn { get; set; }
    public bool UseTurn { get; set; }
    public bool EnableRTPRange { get; set; }
    public bool UseRTPRange { get; set; }
    public int RegistrationLifetime { get; set; }
    public bool UseNumericAddress { get; set; }

    /// <summary>
    /// Stores the HTTP status code inside the same object as the settings, not as a separate return
    /// value.
    /// </summary>
    public HttpStatusCode ResponseCode { get; set; }

    /// <summary>
    /// Only the six lists are initialised here; every string property stays null, the bools stay
    /// false, the ints stay 0, and ResponseCode stays (HttpStatusCode)0.
    /// </summary>
    public Configuration()
    {
      IceServers = new List<string>();
      Credentials = new List<ICredential>();
      SIPRoute = new List<string>();
      VisibleTabs = new List<string>();
      VisibleSettingsGroups = new List<string>();
      OutboundCallType = new List<string>();
    }
  }
}
