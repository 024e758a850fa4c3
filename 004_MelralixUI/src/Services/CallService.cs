/*
 * Tracks the current active and incoming calls and turns user actions and call events into
 * CallManager calls, view changes and toast notifications. The constructor subscribes to static
 * Call events: connecting makes that call active, incoming stores it and shows the incoming view
 * plus a toast, and disconnecting reloads call history and clears the active call. Outgoing
 * numbers are normalised to SIP URIs and checked against the configured mailbox address before
 * dialling. Listeners follow call state through ActiveCallCreated, ActiveCallUpdated and
 * IncomingCallUpdated.
 */
using Melralix.Calling;
using Melralix.UI.Enumerations;
using Melralix.UI.Localization;
using Melralix.UI.Navigation;
using Melralix.UI.Settings;
using Melralix.UI.ViewModels;
using Microsoft.Toolkit.Uwp.Notifications;
using System;
using System.Linq;

namespace Melralix.UI.Services
{
    public class CallService : ICallService
    {
        public event Action<Call> ActiveCallCreated;
        public event Action<Call> ActiveCallUpdated;
        public event Action<Call> IncomingCallUpdated;

        Call _activeCall;
        public Call ActiveCall
        {
            get { return _activeCall; }
            set
            {
                // ActiveCallUpdated fires only on a real change, so assigning the same call twice
                // raises nothing.
                if (_activeCall != value)
                {
                    _activeCall = value;
                    ActiveCallUpdated?.Invoke(_activeCall);
                }
            }
        }

        Call _incomingCall;
        public Call IncomingCall 
        {
            get { return _incomingCall; }
            set
            {                
                // Unlike ActiveCall, every assignment raises IncomingCallUpdated, even when the
                // value is the same.
                _incomingCall = value;
                IncomingCallUpdated?.Invoke(_incomingCall);
            }
        }

        private IAppNavigationService appNav;
        private IConfigManager configManager;
        private CallManager callManager;

        private CallHistoryVM callHistory;

        public CallService(IAppNavigationService appNav, IConfigManager configManager, CallManager callManager, CallHistoryVM callHistory)
        {
            this.appNav = appNav;
            this.configManager = configManager;
            this.callManager = callManager;
            this.callHistory = callHistory;
            // These are static events, so this service hears connect, incoming and disconnect
            // events for every Call, not just calls it started.
            Call.CallConnecting += OnCallConnecting;
            Call.CallIncoming += OnIncomingCall;
            Call.CallDisconnected += OnCallDisconnected;
        }

        private void OnIncomingCall(Call call)
        {
            IncomingCall = call;
            // A null call only clears IncomingCall and notifies listeners; no view or toast is
            // shown.
            if (call != null)
            {
                appNav.ShowIncomingCall(call);
                // The toast offers three buttons, each carrying an "action" argument of an
                // IncomingCallActions value and using background activation so a press is handled
                // without bringing a window forward.
                new ToastContentBuilder()
                    .AddButton(
                        new ToastButton()
                        .SetContent(Localization.Localization.GetString(Names.IncomingCallToastButtonAnswerVideoPrivacy))
                        .AddArgument("action", IncomingCallActions.AnswerVideoPrivacy)
                        .SetBackgroundActivation()
                    )
                    .AddButton(
                        new ToastButton()
                        .SetContent(Localization.Localization.GetString(Names.IncomingCallToastButtonDecline))
                        .AddArgument("action", IncomingCallActions.Decline)
                        .SetBackgroundActivation()
                    )
                    .AddButton(
                        new ToastButton()
                        .SetContent(Localization.Localization.GetString(Names.IncomingCallToastButtonAnswer))
                        .AddArgument("action", IncomingCallActions.Answer)
                        .SetBackgroundActivation()
                    )
                    .AddText(Localization.Localization.GetString(Names.IncomingCallToastNotification))
                    .AddText(call.RemoteName)
                    .AddText(call.DialString)
                    .SetToastScenario(ToastScenario.IncomingCall)
                    .Show();
            }
        }
        
        public string GetSipUri(string phoneNumber)
        {
            // Whitespace is removed, then "sip:" and "@" plus the provider domain are added when
            // missing; for example "555 1234" with domain D becomes "sip:5551234@D". The prefix
            // and "@" checks look at the original phoneNumber, not the stripped copy.
            string sipUri = new string(phoneNumber.Where(c => !char.IsWhiteSpace(c)).ToArray());
            if (!phoneNumber.StartsWith("sip:"))
            {
                sipUri = "sip:" + sipUri;
            }
            if (!phoneNumber.Contains('@'))
            {
                sipUri = sipUri + "@" + configManager.Config.ProviderDomain;
            }
            return sipUri;
        }

        public bool StartCall(string phoneNumber, string name, DialSource dialSource)
        {
            string callSipUri = GetSipUri(phoneNumber);
            string mwiSipUri = configManager.Config.MWI;
            // The mailbox address gets the provider domain appended when it has none, so it can be
            // compared with the fully formed call URI.
            if (!configManager.Config.MWI.Contains('@'))
            {
                mwiSipUri = mwiSipUri + "@" + configManager.Config.ProviderDomain;
            }
            // check if they're the same
            if (callSipUri.ToLower() == mwiSipUri.ToLower())
            {
                string title = Localization.Localization.GetString(Names.CallErrorCallSelfTitle);
                string message = Localization.Localization.GetString(Names.CallErrorCallSelfMessage);
                appNav.ShowMessage(title, message);
                return false;
            }

            // Dialling the mailbox shows an error and returns false; any other number is dialled
            // and becomes ActiveCall, raising ActiveCallUpdated.
            ActiveCall = callManager.DialCall(callSipUri, phoneNumber, name, dialSource);
            return true;
        }

        private void OnCallConnecting(Call current)
        {
            // Setting ActiveCall first raises ActiveCallUpdated before ActiveCallCreated.
            ActiveCall = current;
            ActiveCallCreated.Invoke(ActiveCall);
        }

        private void OnCallDisconnected(Call call)
        {
            // Call history is reloaded so the ended call appears, then the active call is cleared
            // and the video capture resolution is reset.
            callHistory.LoadCallHistoryItems();
            ActiveCall = null;
            Melralix.Video.VideoCaptureManager.Instance.ResetVideoResolution();
        }

        public void PlaySignMail(string phoneNumber, int id)
        {
            // SignMail playback is placed as a call to the configured SignMail address and becomes
            // the active call like any other call.
            ActiveCall = callManager.VideoMessageCall(configManager.Config.SignMail, phoneNumber, id);
        }

        public void HangUp()
        {
            // Doing nothing when there is no active call lets HangUp be called repeatedly.
            if(ActiveCall != null)
            {
                ActiveCall.HangUp();
                ActiveCall = null;
            }
        }

        public void RejectCall()
        {
            // Requires a pending incoming call; IncomingCall is read without a null check.
            IncomingCall.Reject();
            IncomingCall = null;
        }

        public void AnswerCall(Call incomingCall)
        {
            // The call is made active before Answer so ActiveCallUpdated listeners see it, and
            // ActiveCallCreated follows once it is answered.
            ActiveCall = incomingCall;
            ActiveCall.Answer();
            ActiveCallCreated.Invoke(ActiveCall);
        }
    }
}
