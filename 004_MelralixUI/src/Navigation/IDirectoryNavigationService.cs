/*
 * Declares navigation inside the directory area. It moves to the current directory, a given
 * directory or one item's details.
 */
using System.Windows;
using Melralix.Models.Directory;
using Melralix.UI.ViewModels;
using Melralix.UI.Views;

namespace Melralix.UI.Navigation
{
    public interface IDirectoryNavigationService
    {
        //Properties
        IDirectory Directory { get; set; }


        //Methods
        void NavigateToCurrentDirectory();
        /// <summary>
        /// Takes an explicit directory, whereas NavigateToCurrentDirectory takes none.
        /// </summary>
        void NavigateToDirectory(DirectoryListVM directory);
        void NavigateToDetails(DirectoryItemVM context);
    }
}
