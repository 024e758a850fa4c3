/*
 * Declares the directory view model: a settable current view, the current directory and the
 * observable list of directories, and a read-only default directory.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Melralix.Models.Directory;
using Melralix.UI.Localization;

namespace Melralix.UI.ViewModels
{
    public interface IDirectory
    {
        FrameworkElement CurrentView { get; set; }
        DirectoryListVM CurrentDirectory { get; set; }
        ObservableCollection<DirectoryListVM> Directories { get; set; }
        DirectoryListVM DefaultDirectory { get; }
        /// <summary>
        /// Both events are parameterless, so subscribers get no details of what changed.
        /// </summary>
        event Action DirectoryNamesUpdated;
        event Action DirectoryItemsUpdated;
    }
}
