/*
 * Declares the navigation bar view model: background, current view, selected item and a read-only
 * collection of directories.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Melralix.Settings;
using Melralix.UI.Enumerations;
using Melralix.UI.Localization;
using Melralix.UI.ViewComponents;

namespace Melralix.UI.ViewModels
{
    public interface INavBar
    {
        FrameworkElement Background { get; set; }
        FrameworkElement CurrentView { get; set; }
        NavBarItems SelectedItem { get; set; }
        ObservableCollection<DirectoryListVM> Directories { get; }
        /// <summary>
        /// Set-only, the same as CameraCrossedOut on ICallModal.
        /// </summary>
        bool CameraCrossedOut { set; }

    }
}
