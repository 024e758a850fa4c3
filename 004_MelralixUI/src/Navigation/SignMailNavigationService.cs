/*
 * Switches the SignMail section between its message list and a message details view. Both views
 * are created lazily on first access and then reused; the details view just receives a new
 * DataContext on each navigation. SignMail must be assigned before any method runs.
 */
using System.Windows.Controls;
using Melralix.UI.ViewModels;
using Melralix.UI.Views.SignMail;

namespace Melralix.UI.Navigation
{
    public class SignMailNavigationService : ISignMailNavigationService
    {
        public ISignMail SignMail { get; set; }
        private SignMailList _signMailListUserControl;
        private SignMailDetails _signMailDetails;
        public SignMailList SignMailListUserControl
        {
            get
            {
                if (_signMailListUserControl == null)
                {
                    _signMailListUserControl = new SignMailList();
                }
                return _signMailListUserControl;
            }
        }

        public SignMailDetails SignMailDetails
        {
            get
            {
                if (_signMailDetails == null)
                {
                    _signMailDetails = new SignMailDetails();
                }
                return _signMailDetails;
            }
        }

        public void NavigateToDetails(SignMailItemVM context)
        {
            // The DataContext is set before showing the view so it never appears with the previous
            // message's data.
            SignMailDetails.DataContext = context;
            SignMail.CurrentView = SignMailDetails;
        }

        public void NavigateToHome()
        {
            SignMail.CurrentView = SignMailListUserControl;
        }
    }
}
