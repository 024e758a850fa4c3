/*
 * Declares the incoming-call modal view model: a current view and a handler for toast button
 * clicks.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using Melralix.UI.Enumerations;
using Melralix.UI.Localization;
using Melralix.UI.ViewComponents;

namespace Melralix.UI.ViewModels
{
    public interface IIncomingCallModal
    {
        FrameworkElement CurrentView { get; set; }
        /// <summary>
        /// Receives the clicked toast button's action as a string.
        /// </summary>
        void OnToastButtonClicked(string action);
    }
}
