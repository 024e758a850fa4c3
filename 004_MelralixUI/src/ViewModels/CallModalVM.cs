/*
 * Drives the in-call modal by tracking the current Call, copying its events into bindable
 * properties, and exposing commands for hang-up, mute, camera privacy, dial pad, shared text and
 * DTMF input. The call service's created and updated events feed ActiveCall. Its setter moves
 * event subscriptions from the old call to the new one and rebuilds the remote name and image
 * source. A one-second timer shows call duration once an outgoing call or a remote interpreter is
 * detected. The static disconnect event resets the modal's call-specific state for the next call.
 * Shared text is held by the injected service, and this class only forwards it and raises change
 * notifications.
 */
using Melralix.Audio;
using Melralix.Calling;
using Melralix.UI.Localization;
using Melralix.UI.Navigation;
using Melralix.UI.Services;
using Melralix.UI.Settings;
using Melralix.Video;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Melralix.UI.ViewModels
{
    public class CallModalVM : BaseVM, ICallModal
    {
        #region Constants

        /// <summary>
        /// Heights returned by SelfViewHeight: the wide one when widescreen capture is on and no
        /// standard-ratio recording was signalled, otherwise the standard one.
        /// </summary>
        private const double SELF_VIEW_HEIGHT_WIDE = 168.75;
        private const double SELF_VIEW_HEIGHT_STANDARD = 225;

        #endregion

        #region Private Variables

        /// <summary>
        /// The same navigation service passed to the base constructor; CurrentView, hang-up and
        /// disconnect use it to show and clear the modal.
        /// </summary>
        private IAppNavigationService appNav;
        /// <summary>
        /// Resolves the remote party's display name and image; it is rebuilt for each non-null
        /// ActiveCall and left as is when the call is cleared.
        /// </summary>
        private ItemDataService itemData;

        private FrameworkElement _currentView;
        private bool _cameraCrossedOut;
        private bool _microphoneCrossedOut;
        private bool _dialPadCrossedOut;
        private bool _sharedTextCrossedOut;
        private int _ringCount;
        private bool _ringerVisibility;
        private Call _activeCall;
        private bool _remoteVideoPrivacyEnabled;
        private string _durationString;
        private string _dialPadString;
        private string _interpreterName;
        private string _interpreterId;
        private bool _interpreterInfoVisible;
        private bool _callUIVisible;
        private CallState _callStatus;
        /// <summary>
        /// Duration timer; its Enabled flag also marks whether the current call is being timed,
        /// which StartTimer and OnDisconnected both check.
        /// </summary>
        private Timer timer;
        private DateTime timerStart;
        /// <summary>
        /// Set by the call's RecordingStandardRatio event and cleared on disconnect; while it is
        /// set, SelfViewHeight returns the standard height.
        /// </summary>
        private bool tempRecordingStandardRatio;

        #endregion

        #region Properties

        public System.Windows.Input.ICommand HangUp { get; private set; }
        public System.Windows.Input.ICommand ToggleMute { get; private set; }
        public System.Windows.Input.ICommand ToggleVideoPrivacy { get; private set; }
        public System.Windows.Input.ICommand ToggleDialpad { get; private set; }
        public System.Windows.Input.ICommand ToggleSharedText { get; private set; }
        public System.Windows.Input.ICommand ClearLocalSharedText { get; private set; }
        public IConfigManager ConfigManager { get; set; }
        public ICallService CallService { get; set; }
        public ISharedTextService SharedText { get; set; }

        public FrameworkElement CurrentView
        {
            get { return _currentView; }
            set 
            { 
                // Handing the view to the main window's Modal and re-raising the name, image and
                // height bindings lets a newly shown view display current call data.
                SetProperty(ref _currentView, value);
                appNav.MainWindow.Modal = value;
                OnPropertyChanged("LocalName");
                OnPropertyChanged("RemoteName");
                OnPropertyChanged("RemoteImage");
                OnPropertyChanged("SelfViewHeight");
            }
        }
        public Call ActiveCall
        {
            get { return _activeCall; }
            set
            {
                // Detaches from the previous call first, so its later events no longer change this
                // modal; assigning the same call again still leaves one subscription per event.
                if (_activeCall != null)
                {
                    _activeCall.EstablishEvent -= OnRemoteCallEstablished;
                    _activeCall.RemoteRingCountChanged -= OnRemoteRingCountChanged;
                    _activeCall.InterpreterInfoChanged -= OnInterpreterInfoChanged;
                    _activeCall.CallStatusChanged -= OnCallStatusChanged;
                    _activeCall.RecordingStandardRatio -= OnRecordingStandardRatio;
                }

                SetProperty(ref _activeCall, value);
                if (value != null)
                {
                    _activeCall.EstablishEvent += OnRemoteCallEstablished;
                    _activeCall.RemoteRingCountChanged += OnRemoteRingCountChanged;
                    _activeCall.InterpreterInfoChanged += OnInterpreterInfoChanged;
                    _activeCall.CallStatusChanged += OnCallStatusChanged;
                    _activeCall.RecordingStandardRatio += OnRecordingStandardRatio;
                    // The new call's name and dial string seed the remote name and image lookup,
                    // so RemoteName and RemoteImage are re-raised after it.
                    itemData = new ItemDataService(ActiveCall.RemoteName, ActiveCall.DialString);
                    OnPropertyChanged("RemoteName");
                    OnPropertyChanged("RemoteImage");
                }
                // The shared text service follows the modal's call, including when it is set to
                // null.
                SharedText.ActiveCall = value;
            }
        }
        public CallState CallStatus
        {
            get { return _callStatus; }
            set { SetProperty(ref _callStatus, value); }
        }
        private void OnCallStatusChanged(CallState newStatus)
        {
            CallStatus = newStatus;
        }
        public bool CameraCrossedOut
        {
            get { return _cameraCrossedOut; }
            set
            {
                SetProperty(ref _cameraCrossedOut, value);
            }
        }
        public bool MicrophoneCrossedOut
        {
            get { return _microphoneCrossedOut; }
            set
            {
                SetProperty(ref _microphoneCrossedOut, value);
            }
        }
        public bool DialPadCrossedOut
        {
            get { return _dialPadCrossedOut; }
            set
            {
                // Opening the dial pad (false) first closes the shared text panel. That nested set
                // passes true, so it does not recurse, and at most one of the two panels stays
                // open.
                if (!value && !SharedTextCrossedOut)
                {
                    SharedTextCrossedOut = true;
                }
                SetProperty(ref _dialPadCrossedOut, value);
                OnPropertyChanged("SideBarVisible");
            }
        }
        public bool SharedTextCrossedOut
        {
            get { return _sharedTextCrossedOut; }
            set
            {
                // Mirror of the DialPadCrossedOut rule: opening shared text closes the dial pad.
                if (!value && !DialPadCrossedOut)
                {
                    DialPadCrossedOut = true;
                }

                SetProperty(ref _sharedTextCrossedOut, value);
                OnPropertyChanged("SideBarVisible");
            }
        }
        public bool SideBarVisible
        {
            get
            {
                // True when either panel is open; it has no field, so both crossed-out setters
                // raise its change.
                return !DialPadCrossedOut || !SharedTextCrossedOut;
            }
        }
        public bool RemoteVideoPrivacyEnabled
        {
            get { return _remoteVideoPrivacyEnabled; }
            set { SetProperty(ref _remoteVideoPrivacyEnabled, value); }
        }
        public int RingCount
        {
            get { return _ringCount; }
            set { SetProperty(ref _ringCount, value); }
        }
        public bool RingerVisibility
        {
            get { return _ringerVisibility; }
            set { SetProperty(ref _ringerVisibility, value); }
        }
        public string DurationString
        {
            get { return _durationString; }
            set { SetProperty(ref _durationString, value); }
        }
        /// <summary>
        /// Read on every get, so ConfigManager and its LoginCredentials must be set before the view
        /// binds.
        /// </summary>
        public string LocalName => ConfigManager.LoginCredentials.UserName;
        public string LocalSharedText
        {
            // Backed by the shared text service, so the setter raises the change itself instead of
            // using SetProperty.
            get { return SharedText.LocalSharedText; }
            set 
            {
                SharedText.LocalSharedText = value;
                OnPropertyChanged("LocalSharedText");
            }
        }
        public string LocalSharedTextChanges
        {
            get => SharedText.SharedTextChanges;
            set => SharedText.SharedTextChanges = value;
        }
        /// <summary>
        /// Empty until the first call sets itemData; after that it keeps the last call's name when
        /// ActiveCall becomes null.
        /// </summary>
        public string RemoteName => itemData == null ? "" : itemData.GetBestName();
        public BitmapImage RemoteImage => itemData?.GetBestImage();
        public string RemoteSharedText
        {
            // No change is raised here; OnRemoteTextUpdated raises it when the service reports new
            // text.
            get => SharedText.RemoteSharedText;
            set => SharedText.RemoteSharedText = value;
        }
        public string DialPadString
        {
            get { return _dialPadString; }
            set { SetProperty(ref _dialPadString, value); }
        }
        public bool InterpreterInfoVisible
        {
            get { return _interpreterInfoVisible; }
            set { SetProperty(ref _interpreterInfoVisible, value); }
        }
        public bool CallUIVisible
        {
            get { return _callUIVisible; }
            set { SetProperty(ref _callUIVisible, value); }
        }
        public string InterpreterName
        {
            get { return _interpreterName; }
            set { SetProperty(ref _interpreterName, value); }
        }
        public string InterpreterId
        {
            get { return _interpreterId; }
            set { SetProperty(ref _interpreterId, value); }
        }
        /// <summary>
        /// Wide height only when widescreen capture is set in local settings and the call has not
        /// signalled a standard recording ratio.
        /// </summary>
        public double SelfViewHeight => tempRecordingStandardRatio == false && Melralix.Settings.LocalSettings.Settings.CaptureWidescreen ? SELF_VIEW_HEIGHT_WIDE : SELF_VIEW_HEIGHT_STANDARD;
        public System.Windows.Input.ICommand StringInputCommand { get; set; }
        #endregion

        /// <summary>
        /// SharedText is assigned before any handler is attached because the ActiveCall setter
        /// writes to it.
        /// </summary>
        public CallModalVM(IAppNavigationService appNav, IConfigManager configManager, ICallService callService, ISharedTextService sharedText) : base(appNav)
        {
            this.appNav = appNav;
            ConfigManager = configManager;
            CallService = callService;
            SharedText = sharedText;

            CallService.ActiveCallCreated += OnActiveCallCreated;
            CallService.ActiveCallUpdated += OnActiveCallUpdated;
            VideoLink.RemoteVideoPrivacyEvent += OnRemoteVideoPrivacyChanged;
            SharedText.RemoteTextUpdated += OnRemoteTextUpdated;
            Call.CallDisconnected += OnDisconnected;
            
            HangUp = new RelayCommand(OnHangUp);
            ToggleVideoPrivacy = new RelayCommand(OnVideoPrivacyToggle);
            ToggleMute = new RelayCommand(OnMuteToggle);
            ToggleDialpad = new RelayCommand(OnDialPadToggle);
            ToggleSharedText = new RelayCommand(OnSharedTextToggle);
            ClearLocalSharedText = new RelayCommand(OnClearLocalSharedText);

            // Starting state: camera privacy comes from the saved setting, the microphone is muted
            // both in the audio manager and on the button, and both side panels are closed.
            CameraCrossedOut = Melralix.Settings.LocalSettings.Settings.VideoPrivacy;
            AudioManager.SetAudioPrivacy(true);
            MicrophoneCrossedOut = true;
            DialPadCrossedOut = true;
            SharedTextCrossedOut = true;

            RingerVisibility = true;
            CallUIVisible = true;

            // Ticks every 1000 ms, but only StartTimer starts it.
            timer = new Timer();
            timer.Interval = 1000;
            timer.Elapsed += OnTimerElapsed;
            DurationString = "";
            // Ring count starts at 1 and is reset to 1 on disconnect.
            RingCount = 1;
            DialPadString = "";
            StringInputCommand = new RelayCommand<string>(StringInput);
        }
        /// <summary>
        /// Sends the first character of text as a DTMF tone when a call exists, and appends the
        /// whole text to DialPadString in either case. text must be non-empty, and Convert.ToSByte
        /// on a char throws OverflowException above 127, so only ASCII keys can be sent.
        /// </summary>
        private void StringInput(string text)
        {
            if (ActiveCall != null)
            {
                ActiveCall.SendDtmfTone(Convert.ToSByte(text[0]));
            }
            
            DialPadString += text;
        }

        private void OnInterpreterInfoChanged()
        {
            // Only a remote interpreter shows the info panel and starts the duration timer; the
            // name shown is the first word of the full name.
            if (ActiveCall != null && ActiveCall.IsRemoteInterpreter)
            {
                StartTimer();
                InterpreterInfoVisible = true;
                InterpreterName = GetFirstName(ActiveCall.InterpreterNameGet);
                InterpreterId = ActiveCall.InterpreterIdGet;
                // Raised so bindings on ActiveCall members re-read the interpreter data.
                OnPropertyChanged("ActiveCall");
            }
        }
        private void OnRemoteVideoPrivacyChanged(bool remoteVideoPrivacyEnabled)
        {
            RemoteVideoPrivacyEnabled = remoteVideoPrivacyEnabled;
        }
        private void OnActiveCallUpdated(Call activeCall)
        {
            // Each update reapplies the camera privacy flag to capture and mutes the microphone
            // again before taking the new call.
            VideoCaptureManager.Instance.SetVideoPrivacy(CameraCrossedOut);
            AudioManager.SetAudioPrivacy(true);
            MicrophoneCrossedOut = true;
            ActiveCall = activeCall;

            // Outgoing calls to devices not flagged IsRemoteSVRSDevice start timing here; other
            // calls start it in OnInterpreterInfoChanged or not at all.
            if (activeCall != null && activeCall.Direction == CallDirection.Outgoing && !activeCall.IsRemoteSVRSDevice)
            {
                StartTimer();
            }
        }
        private void OnRemoteCallEstablished()
        {
            RingerVisibility = false;
        }
        private void OnActiveCallCreated(Call activeCall)
        {
            ActiveCall = activeCall;
            if (activeCall != null)
            {
                // A newly created call starts with the dial pad closed; shared text keeps its
                // state.
                DialPadCrossedOut = true;
            }
        }
        private async void OnDisconnected(Call call)
        {
            // Resets call-specific state for the next call; the camera, microphone and dial pad
            // flags keep their values.
            appNav.ClearModal();
            RingerVisibility = true;
            DialPadString = "";
            InterpreterInfoVisible = false;
            CallUIVisible = true;
            tempRecordingStandardRatio = false;
            SharedTextCrossedOut = true;
            LocalSharedText = "";
            RemoteSharedText = "";
            RingCount = 1;

            // The timer's state tells whether the call was timed. Only then is the duration
            // cleared and, with the minute counter on, the balance refreshed one second later.
            if (timer.Enabled)
            {
                timer.Stop();
                DurationString = "";

                if(ConfigManager.UseMinuteCounter)
                {
                    await Task.Delay(1000);
                    ConfigManager.RefreshCallBalance();
                }
            }
        }
        private void OnRemoteRingCountChanged(int remoteRingCount)
        {
            RingCount = remoteRingCount;
        }
        private void OnHangUp()
        {
            // Hangs up through the call service and closes the modal at once, without waiting for
            // the disconnect event.
            CallService.HangUp();
            appNav.ClearModal();
        }
        private void OnVideoPrivacyToggle()
        {
            // Flips camera privacy, saves it as the default for later calls, mirrors it on the nav
            // bar button and applies it to capture.
            CameraCrossedOut = !CameraCrossedOut;

            // Save setting.
            Melralix.Settings.LocalSettings.Settings.VideoPrivacy = CameraCrossedOut;
            Melralix.Settings.LocalSettings.SaveSettings();

            // Set button crossout in NavBar.
            appNav.NavBar.CameraCrossedOut = CameraCrossedOut;

            VideoCaptureManager.Instance.SetVideoPrivacy(CameraCrossedOut);
        }
        private void OnMuteToggle()
        {
            // True on the button means audio privacy is on, so the flag is passed as is.
            MicrophoneCrossedOut = !MicrophoneCrossedOut;
            AudioManager.SetAudioPrivacy(MicrophoneCrossedOut);
        }
        private void OnDialPadToggle()
        {
            DialPadCrossedOut = !DialPadCrossedOut;
        }

        private void OnSharedTextToggle()
        {
            SharedTextCrossedOut = !SharedTextCrossedOut;
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            SetDurationString();
        }
        private void StartTimer()
        {
            // The guard means a second start (an outgoing call, then interpreter info) keeps the
            // original start time.
            if (!timer.Enabled)
            {
                timer.Start();
                timerStart = DateTime.Now;
                SetDurationString();
            }
        }
        private void SetDurationString()
        {
            TimeSpan timespan = DateTime.Now.Subtract(timerStart);
            // Hours show only when nonzero: 75 s gives "01:15" and 3725 s gives "01:02:05". The
            // colons are escaped because TimeSpan custom formats require it.
            string timeString = timespan.Hours > 0 ? timespan.ToString("hh\\:mm\\:ss") : timespan.ToString("mm\\:ss");
            DurationString = "Call duration: " + timeString;
        }
        private void OnClearLocalSharedText()
        {
            // Clears the service's text, then sets the property to "" so bindings are notified.
            SharedText.ClearLocalSharedText();
            LocalSharedText = "";
        }
        private void OnRemoteTextUpdated()
        {
            OnPropertyChanged("RemoteSharedText");
            // Incoming remote text opens the shared text panel, which through the
            // SharedTextCrossedOut setter also closes the dial pad if it was open.
            if (SharedTextCrossedOut)
            {
                SharedTextCrossedOut = false;
            }
        }

        private void OnRecordingStandardRatio()
        {
            // Stays set until disconnect; SelfViewHeight reads it.
            tempRecordingStandardRatio = true;
            OnPropertyChanged("SelfViewHeight");
        }

        private string GetFirstName(string fullName)
        {
            if (fullName == null)
            {
                return "";
            }
            // Null gives ""; otherwise the result is the first space-separated word of the trimmed
            // name, e.g. "A B" gives "A".
            string[] nameParts = fullName.Trim().Split(' ');
            return nameParts[0];
        }
    }
}
