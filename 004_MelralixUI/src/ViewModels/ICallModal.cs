/*
 * Declares the call modal view model: a settable current view and a visibility flag for the call
 * UI.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using Melralix.UI.Enumerations;
using Melralix.UI.Localization;
using Melralix.UI.Services;
using Melralix.UI.Settings;
using Melralix.UI.ViewComponents;

namespace Melralix.UI.ViewModels
{
    public interface ICallModal
    {
        FrameworkElement CurrentView { get; set; }
        /// <summary>
        /// Set-only, so it can be assigned through this interface but not read back.
        /// </summary>
        bool CameraCrossedOut { set; }
        bool CallUIVisible { get; set; }
    }
}
