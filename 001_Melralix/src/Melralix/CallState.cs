using System.Linq;

namespace Melralix
{
    public enum CallState 
    {
        Unknown = 0,              ///< Unknown state, probably indicating a software bug.
        None = Unknown,
        Ended = Disconnected,
        Failure = CriticalError,
        Hold = HoldBoth,
        LocalHold = HoldLocal,
        RemoteHold = HoldRemote,
        Idle = 1,                 ///< Call is idle, nothing happening
        Connecting = 2,           ///< Call is ringing
        Connected = 4,            ///< Call is connected
        HoldLocal = 8,            ///< The local end is on hold
        HoldRemote = 16,          ///< The remote end has local end on hold
        HoldBoth = 32,            ///< Both ends have local end on hold.  
        Disconnecting = 64,       ///< Call is disconnecting
        Disconnected = 128,       ///< Call is disconnected
        CriticalError = 256,      ///< There is a critical error with the phone.  Restart/reset is required without synchronization.
        InitiatingTransfer = 512, ///< Call is being transferred from the state machine perspective.
        Transfering = 1024
    };
}
