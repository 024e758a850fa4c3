using System.Linq;

namespace Melralix
{
#pragma warning disable 1591

    public enum CallSubState
    {
        None                      = 0x00000000,
        Calling                   = 0x00000001,
        Answering                 = 0x00000002,
        ResolveName               = 0x00000004,  // If a name is entered, we need to convert it to a ip address
        WaitingForRemoteResponse  = 0x00000008,  // Waiting to hear from the other side whether the call should be connected
        WaitingForUserResponse    = 0x00000010,  // A dialog is up, waiting for the user to make a decision before connecting
        Establishing              = 0x00000020,  // Local media is being connected
        Conferencing              = 0x00000040,  // Establishing a conference
        NegotiatingLocalHold      = 0x00000080,  // Waiting for the negotiation on local hold to function
        NegotiatingRemoteHold     = 0x00000100,  // Waiting for the other side to respond to a negotiation to place them on hold
        NegotiatingLocalResume    = 0x00000200,  // We are trying to take the local user off of hold
        NegotiatingRemoteResume   = 0x00000400,  // We are trying to take the far user off of hold
        Held                      = 0x00000800,  // Used to indicate that a call is on hold and able to be resumed.
        Unknown                   = 0x00001000,  // Used to indicate the case where we are unable to determine what should be done.
        Busy                      = 0x00002000,  // The far end has indicated that they are busy     // WILL RETRY AUTOMATICALLY
        Reject                    = 0x00004000,  // The far end has rejected the call.               // May be for various reasons:
        Unreachable               = 0x00008000,  // The far end cannot be reached, probably          // May be for various reasons:
        LocalHangup               = 0x00020000,  // The call was hung up by the local user           // MAY HANGUP IN THIS CALL SCENARIO
        RemoteHangup              = 0x00040000,  // The call has ended due to a remote hang-up       // MAY HANGUP IN THIS CALL SCENARIO
        ShuttingDown              = 0x00080000,  // Shutdown due to time limit or local hang-up      // MAY HANGUP IN THIS CALL SCENARIO
        ErrorOccured              = 0x00100000,  // Shutdown due to an unrecoverable error
        LeaveMessage              = 0x00200000,  // The far end is sending a message
        MessageComplete           = 0x00400000,  // Done with a one-way connection where message was left
        TransportConnected        = 0x00800000   // Transport has been connected
    };

#pragma warning restore 1591
}
