/*
 * Declares the main window view model: background, panel and modal elements, dial-pad visibility
 * and focus, dial string and status text.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using Melralix.UI.Enumerations;

namespace Melralix.UI.ViewModels
{
    public interface IMainWindow
    {
        FrameworkElement Background { get; set; }
        FrameworkElement CurrentPanel { get; set; }
        FrameworkElement Modal { get; set; }
        bool DialPadVisible { get; set; }
        bool DialPadFocus { get; set; }
        string DialString { get; set; }
        string AppStatus { get; set; }

    }
}
