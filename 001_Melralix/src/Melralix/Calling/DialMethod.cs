using System;

namespace Melralix.Calling
{
    /// <summary>
    /// Enum values to specify the different methods used to place a call.
    /// </summary>
    public enum DialMethod
    { 
        DialString,
        DirectoryService,
        VideoRelayService = 3,
        VideoRelayServiceWithVCO,

        /// <summary>
        /// Service used for calling non-VRS accepted destinations
        /// </summary>
        Unknown = 8,

        /// <summary>
        /// Service used for calling SignMail
        /// </summary>
        OtherVRSProvider = 10,

        /// <summary>
        /// Service used for calling non-VRS accepted destinations with VCO
        /// </summary>
        UnknownWithVCO = 11,

        VrsDisconnected = 12
    }
}
