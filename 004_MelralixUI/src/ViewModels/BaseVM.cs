/*
 * Base for view models: gives subclasses an optional navigation service, left null when the
 * parameterless constructor is used.
 */
using Melralix.UI.Navigation;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Melralix.UI.ViewModels
{
    public abstract class BaseVM : ObservableRecipient
    {
        protected IAppNavigationService NavigationService { get; }
        public BaseVM(IAppNavigationService navService)
        {
            NavigationService = navService;
        }
        public BaseVM()
        {

        }
    }
}
