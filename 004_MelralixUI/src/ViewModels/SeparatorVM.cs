/*
 * Holds a display string for a separator entry; the constructor sets it and it can be reassigned
 * later.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Melralix.UI.ViewModels
{
    public class SeparatorVM : ObservableRecipient
    {

        public SeparatorVM(string displayString)
        {
            DisplayString = displayString;
        }
        public string DisplayString { get; set; }
    }
}
