using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Threading;
using Melralix.Devices;
using Melralix.Settings;

namespace Melralix.Calling
{
    public partial class Call : IDisposable
    {
        private string _dialString, _originalDialString = null, _intendedDialString;
        private string _callPublicID, _newDialString;
        private string _remoteName, _remoteAlternateName, _calledName;
        private string _remoteIpAddress;

        // Call Histories
        private bool m_isCallHistoryCreated = false;

        /// <summary>
        /// The COM object's call.
        /// </summary>
        public unsafe IstiCall* pCall;

        private CallState _callState;

        private static Dictionary<int, Call> _callMap = new Dictionary<int, Call>();

        private int _ringCount;

        private static Regex dtmfChars = new Regex("[0-9#*]");

        /// <summary>
        /// Gets the call instance mapped to the specified call pointer held.
        /// </summary>
        /// <param name="call"></param>
        /// <returns></returns>
        unsafe public static Call GetCall(IstiCall* call)
        {
            Call result;

            using (new ScopeLock(_callMap))
            {
                if (_callMap.ContainsKey((int)call))
                    result = _callMap[(int)call];
                else if (call == null)
                    result = null;
                else
                {
                    _callMap.Add((int)call, new Call(call));
                    result = _callMap[(int)call];
                }
            }

            return result;
        }

        /// <summary>
        /// The incoming handler is called when an incoming call is
        /// detected.  At this point, the client may answer the call,
        /// ignore it or drop the call.
        /// </summary>
		public static event Action<Call> CallIncoming;

        // this is meant to work around an object lifetime problem which is difficult to solve otherwise
        // without this, this event handler will sometimes be called after the calling ADT code has exited
        private Action<string> _sharedTextReceivedEvent;
        public event Action<string> SharedTextReceived
        {
            add
            {
                _sharedTextReceivedEvent = (Action<string>)Delegate.Combine(_sharedTextReceivedEvent, value);
                GC.KeepAlive(this);
            }
            remove
            {
                _sharedTextReceivedEvent = (Action<string>)Delegate.Remove(_sharedTextReceivedEvent, value);
                GC.KeepAlive(this);
            }
        }

        public event Action ClearSharedText;

        // this is meant to work around an object lifetime problem which is difficult to solve otherwise
        // without this, this event handler will sometimes be called after the calling ADT code has exited
        private Action<CallState> _callStatusChangedEvent;
        public event Action<CallState> CallStatusChanged
        {
            add
            {
                _callStatusChangedEvent = (Action<CallState>)Delegate.Combine(_callStatusChangedEvent, value);
                GC.KeepAlive(this);
            }
            remove
            {
                _callStatusChangedEvent = (Action<CallState>)Delegate.Remove(_callStatusChangedEvent, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// An outgoing call has been created.
        /// </summary>
        public static event Action<Call> CallDialing;

        /// <summary>
        /// An outgoing call is connecting.
        /// </summary>
        public static event Action<Call> CallConnecting;

        /// <summary>
        /// This event indicates the call has been resumed locally on this device.
        /// </summary>
        public static event Action<Call> CallResumedLocally;

        /// <summary>
        /// This event indicates the call has been resumed remotely by far end.
        /// </summary>
        public static event Action<Call> CallResumedRemotely;

        /// <summary>
        /// This event indicates that the call has been disconnected.  This could be
        /// a result of rejecting, cancelling or hanging up the call or the call disconnected due to
        /// a network error.  As soon as this event is generated, the call handle is no longer valid
        /// and using the handle will cause the VPLib to generate errors.
        /// </summary>
        public static event Action<Call> CallDisconnected;

        /// <summary>
        /// This event indicates the call supports Video Mail and a leave message dialog box
        /// should be displayed.
        /// </summary>
        public static event Action<Call> CallLeaveMessage;

        /// <summary>
        /// This event indicates that the call is in the process of being transferred
        /// </summary>
        public static event Action<Call> CallTransferring;

        /// <summary>
        /// This event indicates that the call has been redirected.
        /// </summary>
        public static event Action<Call> CallRedirected;

        /// <summary>
        /// This event indicates that the call has been placed on hold by the remote party.
        /// </summary>
        public static event Action<Call> CallPlacedOnHoldRemotely;

        /// <summary>
        /// Event occurs when dialing should continue after "Call Me First" has been
        /// answered, and "Wait For Answer" has been selected.
        /// </summary>
        public static event Action<Call> CallContinueDial;

        /// <summary>
        /// This event indicates that the call is connected.
        /// </summary>
        public event Action Connected;

        /// <summary>
        /// This event indicates that the call is in the process of disconnecting, prior
        /// to the call being disconnected.  This is meant to give the application the
        /// opportunity to email a system log, or to disconnect from the call in a
        /// graceful way to cuase the remote side to generate a "Disconnected" event .
        /// </summary>
        public event Action Disconnecting;

        /// <summary>
        /// This event indicates that the call has been disconnected.  This could be
        /// a result of rejecting, cancelling or hanging up the call or the call disconnected due to
        /// a network error.  As soon as this event is generated, the call handle is no longer valid
        /// and using the handle will cause the VPLib to generate errors.
        /// </summary>
        public event Action Disconnected;

        /// <summary>
        /// This event indicates that the call has been placed on hold by the remote party.
        /// </summary>
        public event Action PlacedOnHoldRemotely;

        /// <summary>
        /// This event indicates that the call has been placed on hold by a local party.
        /// </summary>
        public event Action PlacedCallOnHold;

        /// <summary>
        /// This event indicates the call has been resumed locally on this device.
		/// NOTE: If this event could not be sent due to lost communication to remote party,
		/// the eiHM_CALL_RESUME_FAILED event will follow.
        /// This event indicates the call has been resumed .
        /// </summary>
        public event Action Resumed;

        /// <summary>
        /// This event indicates that transfer has failed.
        /// </summary>
        public event Action<TransferFailedReason> TransferFailed;

        /// <summary>
        /// This event indicates that the call is in the process of being transferred
        /// </summary>
        public event Action Transferring;

        /// <summary>
        /// This event indicates the call supports Video Mail and a leave message dialog box
        /// should be displayed.
        /// </summary>
        public event Action LeaveMessage;

        /// <summary>
        /// This event indicates that the call has been redirected.
        /// </summary>
        public event Action Redirected;

        /// <summary>
        /// This event is raised only while the call is in the Ringing state.  This event is
        /// raised only for incoming calls, to indicate the ring count has increased.  This
        /// can potentially happen multiple times per second, but is very unreliable for outgoing
        /// calls since the protocols that we support do not communicate the ring count anywhere
        /// nor do some of the protocols (like VP1) communicate any kind of ringing during an
        /// outgoing call.
        /// </summary>
        public event Action<int> RemoteRingCountChanged;

        /// <summary>
        /// This event is raised only while the call is in the Ringing state.  This event is
        /// raised only for outgoing calls, to indicate the ring count has increased.  This
        /// can potentially happen multiple times per second, but is very unreliable for outgoing
        /// calls since the protocols that we support do not communicate the ring count anywhere
        /// nor do some of the protocols (like VP1) communicate any kind of ringing during an
        /// outgoing call.
        /// </summary>
        public event Action<int> LocalRingCountChanged;

        /// <summary>
        /// This event is raised only when the result retrieved from the
        /// CanConferenceRoomAdd has changed from True to False or vice-versa.
        /// </summary>
        public event Action ConferenceRoomAddAllowedChanged;

        /// <summary>
        /// This event is generated once only after the incoming call arrives to notify
        /// the application that information regarding the call has been received,
        /// such as the calling id or call id.  In fact, this event is always generated
        /// alongside the CallIncoming_f event.
        /// Also this event may be generated by the master conference when the number of
        /// participants changed.
        /// </summary>
        public event Action CallInformationChanged;

        /// <summary>
        /// This event is generated when encryption status is changed indicating that encryption is now being used.
        /// </summary>
        public event Action<EncryptionState> EncryptionStateChanged;

        /// <summary>
        /// This event is generated to notify the client when the call establishing is started.
        /// </summary>
        public event Action EstablishEvent;

        /// <summary>
        /// This event indicates the interpreter information has been changed by the server as a 3-way call.
        /// Client may call IstiCallGetInterpreterInfo2() to get the relevant information. 
        /// Called when a call becomes a 3-way call and the participants become Host, Peer, and Interpreter (3) or
        /// when Call Swap occurs and the participants change names when switching focus.
        /// </summary>
        public event Action InterpreterInfoChanged;

        /// <summary>
        /// This event indicates that the ratio of the call recording is standard.
        /// because the standard format recording does not work when the ratio of the call recording is not standard.
        /// so app should notify the user of this buggy situation and make him to stop the recording.
        /// </summary>
        public event Action RecordingStandardRatio;

        protected static void raise_CallIncoming(Call call){
            if(CallIncoming != null){
                CallIncoming(call);
            }
        }

        protected static void raise_CallDialing(Call call){
            if(CallDialing != null){
                CallDialing(call);
            }
        }

        protected static void raise_CallConnecting(Call call){
            if(CallConnecting != null){
                CallConnecting(call);
            }
        }

        protected static void raise_CallResumedLocally(Call call){
            if(CallResumedLocally != null){
                CallResumedLocally(call);
            }
        }

        protected static void raise_CallResumedRemotely(Call call){
            if(CallResumedRemotely != null){
                CallResumedRemotely(call);
            }
        }

        protected static void raise_CallDisconnected(Call call){
            if(CallDisconnected != null){
                CallDisconnected(call);
            }
        }

        protected static void raise_CallLeaveMessage(Call call){
            if(CallLeaveMessage != null){
                CallLeaveMessage(call);
            }
        }

        protected static void raise_CallTransferring(Call call){
            if(CallTransferring != null){
                CallTransferring(call);
            }
        }

        protected static void raise_CallRedirected(Call call){
            if(CallRedirected != null){
                CallRedirected(call);
            }
        }

        protected static void raise_CallPlacedOnHoldRemotely(Call call){
            if(CallPlacedOnHoldRemotely != null){
                CallPlacedOnHoldRemotely(call);
            }
        }

        protected static void raise_CallContinueDial(Call call){
            if(CallContinueDial != null){
                CallContinueDial(call);
            }
        }

        private EstiDTMFDigit GetDtmfDigit(sbyte c)
        {
            switch (c)
            {
                case (sbyte)'#':
                    return EstiDTMFDigit.DTMF_DIGIT_POUND;
                case (sbyte)'*':
                    return EstiDTMFDigit.DTMF_DIGIT_ASTERISK;
                case (sbyte)'0':
                    return EstiDTMFDigit.DTMF_DIGIT_0;
                case (sbyte)'1':
                    return EstiDTMFDigit.DTMF_DIGIT_1;
                case (sbyte)'2':
                    return EstiDTMFDigit.DTMF_DIGIT_2;
                case (sbyte)'3':
                    return EstiDTMFDigit.DTMF_DIGIT_3;
                case (sbyte)'4':
                    return EstiDTMFDigit.DTMF_DIGIT_4;
                case (sbyte)'5':
                    return EstiDTMFDigit.DTMF_DIGIT_5;
                case (sbyte)'6':
                    return EstiDTMFDigit.DTMF_DIGIT_6;
                case (sbyte)'7':
                    return EstiDTMFDigit.DTMF_DIGIT_7;
                case (sbyte)'8':
                    return EstiDTMFDigit.DTMF_DIGIT_8;
                case (sbyte)'9':
                    return EstiDTMFDigit.DTMF_DIGIT_9;
                default:
                    throw new ArgumentOutOfRangeException("c");
            }
        }

        public bool CanTransfer
        {
            get { return (IsTransferable && !IsRemoteAgent && !IsRemoteHoldServer && IsSipProtocol); }
        }

        public bool IsRemoteAgent
        {
            get
            {
                return (IsRemoteInterpreter || IsRemoteTechSupport || IsRemoteVRI);
            }
        }

        public string OriginalDialString
        {
            get
            {
                return _originalDialString;
            }
            private set
            {
                // GCD only sets this if not already set
                if (_originalDialString == null)
                    _originalDialString = value;
            }
        }

        public string RemoteSharedText { get; set; }

        public unsafe int InstanceId
        {
            get
            {
                return (int)pCall;
            }
        }

        public CallState State
        {
            get
            {
                return _callState;
            }

            internal set
            {
                _callState = value;

                if (_callStatusChangedEvent != null)
                    _callStatusChangedEvent(value);
            }

        }

        public DateTime? ConferencingTime { get; set; }

        /// <summary>
        /// Enables/Disables the writing of the Call History.
        /// </summary>
        public bool IsCallHistoryCreated
        {
            get
            {
                return m_isCallHistoryCreated;
            }
            set
            {
                m_isCallHistoryCreated = value;
            }
        }

        public int RingCount { get { return _ringCount; } }

        private bool m_isDestructing = false;

        public bool IsDestructing { get { return m_isDestructing; } }

        internal unsafe void eventIncoming()
        {
            if (CallIncoming != null)
            {
                CallIncoming(this);
            }
        }

        internal unsafe void eventOutgoing()
        {
            if (CallDialing != null)
            {
                CallDialing(this);
            }
        }

        internal unsafe void eventAnswering()
        {
        }


        internal unsafe void eventEstablishing()
        {
            if (EstablishEvent != null)
            {
                EstablishEvent();
            }
        }

        internal unsafe void eventConferencing()
        {
            if (CallConnecting != null)
                CallConnecting(this);

            if (Connected != null)
                Connected();

            ConferencingTime = DateTime.Now;
            GC.KeepAlive(this);
        }

        internal unsafe void eventDisconnected()
        {
            if (CallDisconnected != null)
                CallDisconnected(this);

            OnDisconnected();
        }

        internal unsafe void eventInterpreterInfoChanged()
        {
            if (InterpreterInfoChanged != null)
            {
                InterpreterInfoChanged();
            }
        }

        //--------------------------------------------------------------------------
        // Description:  This function handles the call disconnecting.
        //  The call is removed from the call map and marked as destructing.
        // Inputs: - None
        // Outputs: - None
        // Returns: - None
        // Side-Effects: - None
        //--------------------------------------------------------------------------
        internal unsafe void OnDisconnected()
        {
            bool removed;
            using (new ScopeLock(_callMap))
                removed = _callMap.Remove((int)pCall);
            if (removed)
            {
                if (null != Disconnected)
                    Disconnected();
                m_isDestructing = true;
            }
        }

        internal void OnLocalRingCountChanged(int localRingCount)
        {
            _ringCount = localRingCount;
            if (LocalRingCountChanged != null)
                LocalRingCountChanged(localRingCount);
        }

        internal void OnRemoteRingCountChanged(int remoteRingCount)
        {
            _ringCount = remoteRingCount;
            if (RemoteRingCountChanged != null)
                RemoteRingCountChanged(remoteRingCount);
        }

        internal unsafe IstiCall* UnmanagedCall
        {
            get { return pCall; }
        }

        private TaskCompletionSource<bool> tcs;
        private readonly AutoResetEvent disconnectedResetEvent = new AutoResetEvent(false);
        private Action _disconnectedAction = null;


        private void _disconnectedHandler()
        {
            Disconnected -= _disconnectedAction;
            _disconnectedAction = null;
            disconnectedResetEvent.Set();
            tcs.TrySetResult(true);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Hangup the specified call.  
        /// If you disconnect from a 3-Way conference call or toll-free call
        /// after contacting an agent, the conference service will determine
        /// which participant will remain connected, and escalate that person to a standard
        /// VMR-to-VMR call with the calling service.
        /// </summary>
        public Task<bool> HangUp()
        {
            tcs = new TaskCompletionSource<bool>();
            _disconnectedAction = new Action(_disconnectedHandler);
            Disconnected += _disconnectedAction;

            if (BeginHangUp())
            {
                if (!disconnectedResetEvent.WaitOne(TimeSpan.FromSeconds(5.0)))
                {
                    Disconnected -= _disconnectedAction;
                    tcs.TrySetResult(false);
                }
            }
            else
            {
                Disconnected -= _disconnectedAction;
                tcs.SetResult(false);
            }

            var hangupAsync = tcs.Task;
            GC.KeepAlive(this);
            return hangupAsync;
        }

        public Task<bool> Reject()
        {
            tcs = new TaskCompletionSource<bool>();
            _disconnectedAction = new Action(_disconnectedHandler);
            Disconnected += _disconnectedAction;

            if (BeginReject())
            {
                if (!disconnectedResetEvent.WaitOne(TimeSpan.FromSeconds(5.0)))
                {
                    Disconnected -= _disconnectedAction;
                    tcs.TrySetResult(false);
                }
            }
            else
            {
                Disconnected -= _disconnectedAction;
                tcs.SetResult(false);
            }

            var rejectAsync = tcs.Task;
            GC.KeepAlive(this);
            return rejectAsync;
        }

        /// <summary>
        /// Checks if this call support remote light flagging. 
        /// </summary>
        /// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CanFlashRemoteLightRing()
        {
            return (IsRemoteFENRETECDevice && IsRemoteVideoPhone && !IsRemoteHoldServer && !IsRemoteAgent);
        }

        //--------------------------------------------------------------------------
        // Description:  This function handles sending DTMF tones from the client.
        //  The string holds the numeric pad string.
        // Inputs:
        //      value = The digits to send.
        // Outputs: - None
        // Returns: - None
        // Side-Effects: - None
        //--------------------------------------------------------------------------
        unsafe public void SendDtmfOnly(String value)
        {
            if (IsDtmfSupported == true)
            {
                foreach (Match match in dtmfChars.Matches(value))
                {
                    foreach (char tone in match.Value)
                        SendDtmfTone((sbyte)tone);
                }
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// This function is meant as an access to the Redirected event from within library and not the
        /// application.  Specifically, the call lib library generates the event but there is not
        /// location within the core library to broadcast a NULL to the call control class
        /// (or any other class, for that matter).  This function is publicly defined solely
        /// to allow a class outside of the Melralix.Engine class to farmat the event.
        /// </summary>
        public void RaiseRedirected()
        {
            if (CallRedirected != null)
                CallRedirected(this);

            if (Redirected != null)
                Redirected();
        }

        /// <summary>
        /// This function is meant as an access to the SharedTextReceived event from within library and not the
        /// application.  Specifically, the call lib library generates the event but there is not
        /// location within the core library to broadcast a NULL to the call control class
        /// (or any other class, for that matter).  This function is publicly defined solely
        /// to allow a class outside of the Melralix.Engine class to farmat the event.
        /// </summary>
        public void RaiseSharedTextReceived(string text)
        {
            if (_sharedTextReceivedEvent != null)
                _sharedTextReceivedEvent(text);
        }

        /// <summary>
        /// This function is meant as an access to the RecordingStandardRatio event from within library and not the
        /// application.  Specifically, the call lib library generates the event but there is not
        /// location within the core library to broadcast a NULL to the call control class
        /// (or any other class, for that matter).  This function is publicly defined solely
        /// to allow a class outside of the Melralix.Engine class to farmat the event.
        /// </summary>
        public void RaiseRecordingStandardRatio()
        {
            if (RecordingStandardRatio != null)
                RecordingStandardRatio();
        }

        public void Placeholder()
        {
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                disconnectedResetEvent.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
