/*
 * Gives a call object the engine's view of one native call and lets it act on that call. The
 * object holds only the native pointer. Every property asks the backend afresh, and every action
 * passes the pointer back to the backend.
 */
using System;

namespace Melralix.Calling
{
    /// <summary>
    /// The engine half of a call: what the engine knows of the remote end, and the requests the
    /// call makes of the engine.
    /// </summary>
    public partial class Call
    {
        /// <summary>
        /// The pointer is stored as given, and every later property read and action uses it.
        /// </summary>
        unsafe public Call(IstiCall* call)
        {
            pCall = call;
        }

        /// <summary>
        /// Fetched from the backend on each read and never cached. Two property reads may therefore
        /// reflect different moments of the call.
        /// </summary>
        private unsafe EngineCallInfo Info
        {
            get { return Engine.Backend.CallInfoGet(pCall); }
        }

        public string DialString { get { return Info.DialString; } }

        public string RemoteName { get { return Info.RemoteName; } }

        public CallDirection Direction { get { return Info.Direction; } }

        public bool IsSipProtocol { get { return Info.IsSipProtocol; } }

        public bool IsTransferable { get { return Info.IsTransferable; } }

        public bool IsDtmfSupported { get { return Info.IsDtmfSupported; } }

        public bool IsSharedTextSupported { get { return Info.IsSharedTextSupported; } }

        public bool IsRemoteHoldServer { get { return Info.IsRemoteHoldServer; } }

        public bool IsRemoteInterpreter { get { return Info.IsRemoteInterpreter; } }

        public bool IsRemoteTechSupport { get { return Info.IsRemoteTechSupport; } }

        public bool IsRemoteVRI { get { return Info.IsRemoteVRI; } }

        public bool IsRemoteFENRETECDevice { get { return Info.IsRemoteFENRETECDevice; } }

        public bool IsRemoteVideoPhone { get { return Info.IsRemoteVideoPhone; } }

        public bool IsRemoteSVRSDevice { get { return Info.IsRemoteSVRSDevice; } }

        public string InterpreterIdGet { get { return Info.InterpreterId; } }

        public string InterpreterNameGet { get { return Info.InterpreterName; } }

        /// <summary>
        /// Answer passes nothing back. Hang-up and reject, by contrast, return the backend's
        /// boolean result to the caller.
        /// </summary>
        unsafe public void Answer()
        {
            Engine.Backend.CallAnswer(pCall);
        }

        unsafe public bool BeginHangUp()
        {
            return Engine.Backend.CallHangUp(pCall);
        }

        unsafe public bool BeginReject()
        {
            return Engine.Backend.CallReject(pCall);
        }

        unsafe public void SendDtmfTone(sbyte tone)
        {
            Engine.Backend.CallDtmfSend(pCall, GetDtmfDigit(tone));
        }

        unsafe public void SendSharedText(string text, SharedTextSource source)
        {
            Engine.Backend.CallTextSend(pCall, text, source);
        }
    }
}
