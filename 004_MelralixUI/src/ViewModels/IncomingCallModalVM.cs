/*
 * Drives the incoming-call modal. When ICallService raises IncomingCallUpdated, this view model
 * takes the new Call, moves its ring-count and disconnect handlers onto that call, and builds an
 * ItemDataService for the caller's display name. Answer, answer-with-video-privacy and reject are
 * exposed as commands. The same actions can arrive from toast buttons as "action=" strings. Every
 * way out, whether answer, reject or remote disconnect, clears the modal through appNav and clears
 * the toast notification history.
 */
using Melralix.Calling;

using CommunityToolkit.Mvvm.Input;
using Microsoft.Toolkit.Uwp.Notifications;

using Melralix.UI.Enumerations;
using Melralix.UI.Navigation;
using Melralix.UI.Services;
using Melralix.UI.Views;
using Melralix.Video;
using System;
using System.Windows.Input;

namespace Melralix.UI.ViewModels
{
    public class IncomingCallModalVM : BaseVM, IIncomingCallModal
    {

        IAppNavigationService appNav;
        ICallService callService;
        ItemDataService itemData;


        int _ringCount;
        public int RingCount
        {
            get { return _ringCount; }
            set { SetProperty(ref _ringCount, value); }
        }
        System.Windows.FrameworkElement _currentView;
        public System.Windows.FrameworkElement CurrentView 
        { 
            get { return _currentView; }
            set { SetProperty(ref _currentView, value);
                appNav.MainWindow.Modal = value;
            }
        }

        Call _incomingCall;
        public Call IncomingCall 
        {
            get { return _incomingCall; }
            set { 
                // Unhooks from the previous call first, so events from an old call no longer
                // change this modal.
                if(_incomingCall != null)
                {
                    _incomingCall.LocalRingCountChanged -= OnLocalRingCountChanged;
                    _incomingCall.Disconnected -= Disconnected;
                }
                    
                SetProperty(ref _incomingCall, value);
                if(value != null)
                {
                    _incomingCall.LocalRingCountChanged += OnLocalRingCountChanged;
                    _incomingCall.Disconnected += Disconnected;
                    // itemData is rebuilt for each new call. It is not cleared when the value is
                    // null, so RemoteName keeps returning the last caller's name.
                    itemData = new ItemDataService(value.RemoteName, value.DialString);
                    
                }
            }
        }
        /// <summary>
        /// RemoteName is computed, so nothing raises its change automatically.
        /// OnIncomingCallUpdated raises it by hand after IncomingCall is set.
        /// </summary>
        public string RemoteName
        {
            get {
                if (itemData == null) 
                    return ""; 
                else 
                    return itemData.GetBestName(); 
            }
        }
        string _dialString;
        public string DialString 
        {
            get { return _dialString; }
            set { SetProperty(ref _dialString, value);  }
        }

        public ICommand AnswerCall { get; private set; }
        public ICommand AnswerWithVideoPrivacy { get; private set; }
        public ICommand RejectCall { get; private set; }


        public IncomingCallModalVM(IAppNavigationService appNav, ICallService callService) : base(appNav)
        {
            this.appNav = appNav;
            this.callService = callService;

            callService.IncomingCallUpdated += OnIncomingCallUpdated;
            AnswerCall = new RelayCommand(OnAnswerCall);
            AnswerWithVideoPrivacy = new RelayCommand(OnAnswerWithVideoPrivacy);
            RejectCall = new RelayCommand(OnRejectCall);
        }

        void OnIncomingCallUpdated(Call incomingCall)
        {
            IncomingCall = incomingCall;
            // The count is reset to 1 on every update, including a null call. After that, the
            // call's LocalRingCountChanged events take over.
            RingCount = 1;

            if(incomingCall != null)
            {
                OnPropertyChanged("RemoteName");
                DialString = incomingCall.DialString;

            }
        }
        void OnLocalRingCountChanged(int localRingCount)
        {
            RingCount = localRingCount;
        }
        void OnRejectCall()
        {
            // The call object is told to begin rejecting before the service rejects. Both steps
            // need IncomingCall to be non-null.
            IncomingCall.BeginReject();
            callService.RejectCall();
            appNav.ClearModal();

            ToastNotificationManagerCompat.History.Clear();
            

        }
        private void OnAnswerWithVideoPrivacy()
        {
            // Video privacy is saved and shown on the call modal and nav bar, and applied to
            // capture, before the call is answered, so the camera is already private when the call
            // starts.
            Melralix.Settings.LocalSettings.Settings.VideoPrivacy = true;
            Melralix.Settings.LocalSettings.SaveSettings();
            appNav.CallModal.CameraCrossedOut = true;
            appNav.NavBar.CameraCrossedOut = true;
            VideoCaptureManager.Instance.SetVideoPrivacy(true);
            OnAnswerCall();
        }

        public void OnToastButtonClicked(string action)
        {

                

            // The text after the "action=" prefix is parsed as an IncomingCallActions name; for
            // example, "action=Decline" selects Decline. An unknown name does nothing. A string
            // shorter than the prefix makes Substring throw.
            var arguments = action.Substring("action=".Length);
            if (Enum.TryParse(arguments, out IncomingCallActions incomingCallAction))
            {

                switch (incomingCallAction)
                {

                    case IncomingCallActions.Answer:


                        // The app is activated, and Topmost is toggled on then off, to bring the
                        // main window to the front without leaving it pinned above other windows.
                        Extensions.Methods.ApplicationEM.Activate(System.Windows.Application.Current);
                        System.Windows.Application.Current.MainWindow.Topmost = true;
                        System.Windows.Application.Current.MainWindow.Topmost = false;
                        OnAnswerCall();

                        break;
                    case IncomingCallActions.AnswerVideoPrivacy:

                        Extensions.Methods.ApplicationEM.Activate(System.Windows.Application.Current);
                        System.Windows.Application.Current.MainWindow.Topmost = true;
                        System.Windows.Application.Current.MainWindow.Topmost = false;
                        OnAnswerWithVideoPrivacy();

                        break;
                    case IncomingCallActions.Decline:
                        OnRejectCall();

                        break;

                }

            }

          
        }
        /// <summary>
        /// Shared by the command, the toast path and the video-privacy path. The modal is cleared
        /// before navigation starts the incoming-call view.
        /// </summary>
        public void OnAnswerCall()
        {
            callService.AnswerCall(IncomingCall);
            appNav.ClearModal();
            appNav.StartIncomingCall();
            ToastNotificationManagerCompat.History.Clear();
        }

        /// <summary>
        /// Runs when the remote side disconnects. It closes the modal and toasts without calling
        /// the call service.
        /// </summary>
        void Disconnected()
        {
            appNav.ClearModal();
            ToastNotificationManagerCompat.History.Clear();
        }
    }
}
