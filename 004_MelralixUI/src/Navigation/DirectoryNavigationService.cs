/*
 * Switches the directory section between directory list views and an item details view. Each
 * DirectoryListVM supplies its own list view, while the single details view is created lazily and
 * reused with a swapped DataContext.
 */
using System.Windows.Controls;
using Melralix.UI.ViewModels;
using Melralix.UI.Views.Directory;

namespace Melralix.UI.Navigation
{
    public class DirectoryNavigationService : IDirectoryNavigationService
    {
        public IDirectory Directory { get; set; }

        private DirectoryItemDetails _directoryItemDetails;
        public DirectoryItemDetails DirectoryItemDetails
        {
            get
            {
                if (_directoryItemDetails == null)
                {
                    _directoryItemDetails = new DirectoryItemDetails();
                }
                return _directoryItemDetails;
            }
        }

        public void NavigateToCurrentDirectory()
        {
            // Requires CurrentDirectory to be non-null, since its DirectoryList is read directly.
            Directory.CurrentView = Directory.CurrentDirectory.DirectoryList;
        }

        public void NavigateToDirectory(DirectoryListVM directoryList)
        {
            // CurrentDirectory is updated even for null, but the view only changes when a
            // directory is given, so passing null clears the selection and leaves the current view
            // in place.
            Directory.CurrentDirectory = directoryList;
            if (directoryList != null)
            {
                Directory.CurrentView = directoryList.DirectoryList;
            }
        }

        public void NavigateToDetails(DirectoryItemVM context)
        {
            DirectoryItemDetails.DataContext = context;
            Directory.CurrentView = DirectoryItemDetails;
        }
        

        
    }
}
