namespace Melralix.Calling
{
    /// <summary>
    /// Calling Module to store the src of dialing in the MSC logs.
    /// </summary>
    public enum DialSource
    {
        /// 0 means unknown let the server fill this in with the default value.
        Unknown = 0,
        Contact,
        CallHistory,
        SignMail,
        History = CallHistory,
        SafetyNetDirectory = Directory,
        CallButton = UIButton,
        /// <summary>
        /// A numeric call recieved from the MC-TRIG-DTMF-DIAL-PAD notification.
        /// </summary>
        DialPad = 5,
        Favorite = 4,
        Vrcl = 6,
        RecentCalls = 8,
        InternetSearch = 10,
        /// Match WebDialSource in msc
        WebDial = 11,
        PushNotificationMissedCall,
        PushNotificationSignMail,
        CorporateDirectory,
        FastSearch,
        UIButton = 17,
        MyPhone = 16,
        DirectSignMail = 21,
        DirectSignMailFailure,
        CallHistoryDisconnected,
        RecentCallsDisconnected,
        BlockList = 26,
        CallWithEncryption,
        Directory
    }
}
