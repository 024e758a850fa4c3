using System.Runtime.CompilerServices;
using System.Windows;
using Melralix.Settings;
using Melralix.UI.Localization;
using Melralix.UI.ViewComponents.Settings;

namespace Melralix.UI.ViewModels.Settings
{
    public interface ISettingsModal
    {
        //Current panel which is assigned to the content
        FrameworkElement CurrentPanel { get; set; }

        //The settings modal UI view 
        FrameworkElement View { get; }
        PersonalSettingsPanel PersonalSettings { get;  }
    }
}
