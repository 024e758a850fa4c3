/*
 * Declares navigation inside SignMail between its list and one item's details, exposing both
 * concrete views.
 */
using System.Windows;
using Melralix.UI.ViewModels;
using Melralix.UI.Views.SignMail;

namespace Melralix.UI.Navigation
{
    public interface ISignMailNavigationService
    {

        ISignMail SignMail { get; set; }
        SignMailList SignMailListUserControl { get; }
        SignMailDetails SignMailDetails { get; }
        void NavigateToDetails(SignMailItemVM context);
        void NavigateToHome();
    }
}
