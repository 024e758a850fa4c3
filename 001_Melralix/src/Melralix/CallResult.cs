namespace Melralix
{
    public enum CallResult 
    {

        Unknown = 0,               ///< We did not retrieve an answer.
        CallSuccessful,            ///< The call was not rejected locally.
        LocalSystemRejected,       ///< The local Signing SDK responded to Sip that we were unable to take the call. (486 busy here)
        LocalSystemBusy,           ///< There was a request for another call, but we are already in a call.
        NotFoundInDirectory,       ///< Melralix responded that the number was not found
        DirectoryFindFailed,       ///< The directory search failed for other than not found.
        RemoteSystemRejected,      ///< The other endpoint responded to Sip that they were unable to take our call. (486 busy here)
        RemoteSystemBusy,          ///< The other endpoint responded that they are busy.
        RemoteSystemUnreachable,   ///< The media servers are unable to contact the other endpoint.
        RemoteSystemUnregistered,  ///< The other system is not registered with our server.
        RemoteSystemBlocked,       ///< The other system is blocked from calling us.
        DialingSelf,               ///< We should not be dialing ourselves.
        LostConnection,            ///< We lost our connection to Sip server while our call status was unknown.
        NoAssociatedPhone = 14,    ///< There is no associated remote phone for this device.
        NoPointToPointExtensions,  ///< There is no extension point to point
        RemoteSystemOutOfNetwork,  ///< Interenal use only (Not used)
        VRSCallNotAllowed = 18,	   ///< Going forward this Call Result thrown by MSC is considered depricated
								   ///< However we need to keep this because the server sometimes sends the call
		TransferFailed,			   ///< The call was failed to transfer.
		InadequateSecurity,          ///< Call has failed because secure call is required, but the remote device doesn't support encryption.

		AnonymousCallNotAllowed,	///< The recepient is blocking anonymous calls
		DirectSignMailUnavailable = 24,  ///< Recepient can not receive a DirectSignMail
		AnonymousDirectSignMailNotAllowed = 25, ///< The recepient is blocking anonymous direct sign mail

		LocalHangupBeforeAnswer = 22,  ///< The local user hung up the call before it was answered.
		LocalHangupBeforeDirectoryResolve = 23,  ///< The local user hung up the call before the directory service returned.
        EncryptionRequired = 28

    };
}
