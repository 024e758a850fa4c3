/*
 * Builds the grouped business directory. Each RequestRefresh from the config manager clears the
 * old lists and then reloads. The reload fetches business types and directory items together. It
 * makes one DirectoryListVM per type and files each leaf item under the list whose ID matches the
 * item's type. It then drops empty lists, sorts the items, selects the first list, shows it
 * through appNav and raises both update events. The constructor registers this instance as
 * appNav.Directory so other view models can reach it. CheckIfDirectoryItem finds an item by
 * comparing normalized SIP URIs.
 */
using Melralix.Models.Directory;
using Melralix.UI.Navigation;
using Melralix.UI.Services;
using Melralix.UI.Views;

using CommunityToolkit.Mvvm.Input;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using System.Threading.Tasks;
using System.Windows;

namespace Melralix.UI.ViewModels
{
    public class DirectoryVM : BaseVM, IDirectory
    {

        public event Action DirectoryNamesUpdated;
        public event Action DirectoryItemsUpdated;

        public readonly IDirectoryNavigationService directoryNav;
        public readonly IDirectoryService directoryService;

        public readonly IAppNavigationService appNav;
        public readonly UI.Settings.IConfigManager configManager;

        public ObservableCollection<DirectoryListVM> Directories
        {
            get { return _directories; }
            set { SetProperty(ref _directories, value); }
        }
        ObservableCollection<DirectoryListVM> _directories = new ObservableCollection<DirectoryListVM>();
        public DirectoryListVM CurrentDirectory
        {
            get { return _currentDirectory; }

            set { SetProperty(ref _currentDirectory, value); }
        }
        DirectoryListVM _currentDirectory;

        /// <summary>
        /// This is async void so it can serve as a RequestRefresh handler. The handler returns at
        /// the first await, and the rest runs when both fetches finish.
        /// </summary>
        async void LoadDirectories()
        {

            // Both fetches start at once and are awaited together. The results are read back by
            // index and cast, so the order of this list must match the casts below.
            var tasks = new List<Task>()
            {
                directoryService.FetchTypes(),
                directoryService.FetchList()
            };

            await Task.WhenAll(tasks);

            // Reading Result does not block here because WhenAll has already completed both tasks.
            var businessTypes = ((Task<IEnumerable<IBusinessType>>)tasks[0]).Result;
            var directoryItems = ((Task<IEnumerable<IDirectoryItem>>)tasks[1]).Result;

            // If either fetch returns null, the method stops. Directories stays as ClearUserData
            // left it, and no navigation or events happen.
            if (businessTypes == null || directoryItems == null)
            {
                Console.WriteLine("Directory fetch failed");
                return;
            }
                

            // Types are sorted by ID, so the first list, and so DefaultDirectory, is the type with
            // the lowest ID.
            businessTypes = businessTypes.OrderBy(x => x.ID).ToList();

            foreach (var businessType in businessTypes)
            {
                Directories.Add(new DirectoryListVM(this, businessType));
            }

            // Items with children are skipped. Each leaf item goes into the first list whose
            // DirectoryId equals its type's ID. An item whose type has no list is dropped.
            foreach (DirectoryItem directoryItem in directoryItems)
            {
                if (!directoryItem.HasChildren)
                {
                    DirectoryItemVM directoryItemVM = new DirectoryItemVM(directoryItem, appNav, configManager, directoryNav);
                    foreach (var directoryList in Directories)
                    {
                        if (directoryItem.Type.ID == directoryList.DirectoryId)
                        {
                            directoryList.DirectoryItems.Add(directoryItemVM);
                            break;
                        }
                    }

                }
            }

            // The empty lists are copied with ToList first, because removing from Directories
            // while enumerating the Where query over it would throw.
            var emptyDirectories = Directories.Where(d => d.DirectoryItems.Count == 0).ToList();
            foreach (var directoryList in emptyDirectories)
            {
                Directories.Remove(directoryList);
            }

            foreach (var directory in Directories)
            {
                // OrderByDescending becomes the primary key and keeps the name order among equal
                // values. For example, A, B(featured), C(featured) becomes B, C, A. The collection
                // is replaced rather than sorted in place.
                directory.DirectoryItems = new ObservableCollection<DirectoryItemVM>(directory.DirectoryItems.OrderBy(x => x.Name).OrderByDescending(x=>x.Featured));
            }

            // This is null when every list ended up empty.
            CurrentDirectory = DefaultDirectory;

            appNav.ShowDirectory(CurrentDirectory);

            DirectoryNamesUpdated?.Invoke();
            DirectoryItemsUpdated?.Invoke();
        }

        /// <summary>
        /// Both sides go through StripSipUri before comparing. The first match in list order wins,
        /// and the method returns null if nothing matches.
        /// </summary>
        public DirectoryItemVM CheckIfDirectoryItem(string sipUri)
        {

            string directoryItemTestString = ItemDataService.StripSipUri(sipUri);
            foreach (var directory in Directories)
            {
                foreach (var directoryItem in directory.DirectoryItems)
                {
                    if (ItemDataService.StripSipUri(directoryItem.PhoneNumber) == directoryItemTestString)
                        return directoryItem;
                }
            }
            return null;
        }

        FrameworkElement _currentView;
        public FrameworkElement CurrentView
        {
            get { return _currentView; }
            // The new view is pushed to the main window's panel before it is stored and the change
            // is raised.
            set { appNav.MainWindow.CurrentPanel = value;
                SetProperty(ref _currentView, value);
            }
        }

        string _searchText;
        public string SearchText
        {
            get { return _searchText; }
            set { SetProperty(ref _searchText, value); }
        }

        public DirectoryListVM DefaultDirectory
        {
            get 
            {
                if (Directories.Count > 0)
                    return Directories[0];
                else
                    return null;
            }

        }

        public DirectoryVM( IAppNavigationService appNav, 
                            IDirectoryNavigationService directoryNav, 
                            IDirectoryService directoryService,
                            UI.Settings.IConfigManager configManager) : base(appNav)
        {
            this.appNav = appNav;
            // Registers this instance with navigation so other view models can reach the directory
            // through appNav.Directory.
            appNav.Directory = this;
            this.directoryNav = directoryNav;
            this.directoryService = directoryService;
            this.configManager = configManager;
            // Multicast handlers run in subscription order, so ClearUserData empties the lists
            // before LoadDirectories refills them.
            configManager.RequestRefresh += ClearUserData;
            configManager.RequestRefresh += LoadDirectories;
        }

        void ClearUserData()
        {
            SearchText = "";
            // Each list's handler is unhooked from this view model's PropertyChanged before the
            // lists are discarded, so removed lists stop getting notifications.
            foreach (var directoryList in Directories)
                PropertyChanged -= directoryList.Directory_PropertyChanged;
            Directories.Clear();
        }
    }
}
