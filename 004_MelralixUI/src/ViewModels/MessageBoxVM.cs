/*
 * Backs the reusable message-box modal. A caller sets Title, Message and ConfirmButtonLabel and
 * shows View. For a yes/no question, the caller also awaits the task from CreateConfirmTask. The
 * confirm and cancel commands complete any pending task with true or false, reset IsConfirm and
 * clear the modal through navigation. The constructor registers this instance as appNav.MessageBox
 * so other code can reach it.
 */
using Melralix.UI.Localization;
using Melralix.UI.Navigation;
using Melralix.UI.Views;

using CommunityToolkit.Mvvm.Input;

using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Melralix.UI.ViewModels
{
    public class MessageBoxVM : BaseVM, IMessageBox
    {
        IAppNavigationService appNav;


        string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        string _message;
        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        string _confirmButtonLabel;
        public string ConfirmButtonLabel
        {
            get => _confirmButtonLabel;
            set => SetProperty(ref _confirmButtonLabel, value);
        }
        
        bool _isConfirm;
        public bool IsConfirm
        {
            get => _isConfirm;
            set => SetProperty(ref _isConfirm, value);
        }

        MessageBoxModal _view;
        public FrameworkElement View
        {
            get
            {
                // The modal view is created on first access and then reused by every later
                // message.
                if (_view == null)
                {
                    _view = new MessageBoxModal();
                }
                return _view;

            }
        }

        public ICommand MessageBoxConfirm { get; private set; }
        public ICommand MessageBoxCancel { get; private set; }
        TaskCompletionSource<bool> confirmTask;


        /// <summary>
        /// MessageBoxVM constructor
        /// </summary>
        public MessageBoxVM(IAppNavigationService appNav) : base(appNav)
        {
            this.appNav = appNav;
            appNav.MessageBox = this;

            MessageBoxConfirm = new RelayCommand(OnMessageBoxConfirm);
            MessageBoxCancel = new RelayCommand(OnMessageBoxCancel);

        }

        /// <summary>
        /// Creates a 'Task' whose result is the user's true/false response upon button press.
        /// </summary>
        public Task<bool> CreateConfirmTask()
        {
            IsConfirm = true;
            // Each call replaces any pending source. A task returned earlier is not completed by
            // later button presses.
            confirmTask = new TaskCompletionSource<bool>();
            return confirmTask.Task;
        }

        void OnMessageBoxConfirm()
        {
            // A plain message with no pending confirmation just closes. Setting the source to null
            // also stops a second press from completing it again, which would throw.
            if (confirmTask != null)
            {
                confirmTask.SetResult(true);
                confirmTask = null;
            }
            IsConfirm = false;
            appNav.ClearModal();
        }

        void OnMessageBoxCancel()
        {
            // Cancel completes the same pending task with false, then closes the modal the same
            // way as confirm.
            if (confirmTask != null)
            {
                confirmTask.SetResult(false);
                confirmTask = null;
            }
            IsConfirm = false;
            appNav.ClearModal();
        }



    }
    }
