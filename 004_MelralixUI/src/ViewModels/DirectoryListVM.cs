/*
 * Represents one directory, identified by a business type's ID and name, inside the parent
 * DirectoryVM. It holds that directory's item view models and builds a grouped view of them,
 * either by the first letter of the name or by category, with featured items handled separately.
 * Search text is read from the parent, and the parent's PropertyChanged events are translated into
 * refreshes of FilteredItems and IsCurrentDirectory. ShowDirectory asks the parent's navigation
 * service to display this list.
 */
using Melralix.Models.Directory;
using Melralix.UI.Enumerations;
using Melralix.UI.Views.Directory;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Melralix.UI.ViewModels
{
    public class DirectoryListVM : BaseVM
    {
        private readonly DirectoryVM directory;

        private ObservableCollection<DirectoryItemVM> _directoryItems = new ObservableCollection<DirectoryItemVM>();

        private DirectoryItemGrouping _itemGrouping;
        private string _directoryName;
        private DirectoryList _directoryList;

        public ICommand SetGrouping { get; }
        public ICommand ShowDirectory { get; private set; }

        /// <summary>
        /// Created on first read and never replaced afterwards.
        /// </summary>
        public DirectoryList DirectoryList
        {
            get
            {
                if (_directoryList == null)
                    _directoryList = new DirectoryList();
                return _directoryList;
            }
        }

        public ObservableCollection<DirectoryItemVM> DirectoryItems
        {
            get => _directoryItems;
            set => SetProperty(ref _directoryItems, value);
        }

        /// <summary>
        /// Items keep their DirectoryItems order because no sort is applied here. After the search
        /// filter, a separator titled with the directory name comes first if any featured item is
        /// still present, whichever grouping is in use.
        /// </summary>
        public IEnumerable<ObservableRecipient> FilteredItems
        {
            get
            {
                var sortedItems = DirectoryItems.ToList();

                if (!String.IsNullOrWhiteSpace(SearchText))
                {
                    string lowerSearch = SearchText.ToLower();
                    sortedItems = sortedItems.Where(x => x.Name.ToLower().Contains(lowerSearch) || x.PhoneNumber.ToLower().Contains(lowerSearch)).ToList();
                }

                if (sortedItems.Where(x => x.Featured).ToList().Count > 0)
                    yield return new SeparatorVM(DirectoryName);
                switch (ItemGrouping)
                {
                    // A separator is yielded whenever a non-featured item's uppercased first
                    // letter differs from the last one seen. For "apple", "Avocado", "banana" this
                    // gives "A" before apple, nothing before Avocado and "B" before banana.
                    // Featured items and empty names are yielded in place and leave the current
                    // letter unchanged.
                    case DirectoryItemGrouping.Name:
                        // Starting at a space means the first named item gets a separator, unless
                        // its name itself starts with a space.
                        char currentLetter = ' ';
                        foreach (var item in sortedItems)
                        {
                            if (!item.Featured && item.Name.Length > 0)
                            {
                                var firstLetter = item.Name.Substring(0, 1).ToUpper();
                                if (firstLetter[0] != currentLetter)
                                {
                                    yield return new SeparatorVM(firstLetter);
                                    currentLetter = firstLetter[0];
                                }
                            }
                            yield return item;
                        }
                        break;
                    // Featured items come first in their existing order. The rest are grouped by
                    // category name, the groups are ordered by that name, and each group gets a
                    // separator titled with it.
                    case DirectoryItemGrouping.Category:
                        var featured = sortedItems.Where(x => x.Featured).ToList();
                        var others = sortedItems.Where(x => !x.Featured).ToList();

                        // First show all the featured items
                        foreach (var itemVM in featured)
                        {
                            yield return itemVM;
                        }

                        // Then show the category items
                        var groups = others.GroupBy(x => x.Category.Name).ToList();
                        groups = groups.OrderBy(x => x.Key).ToList();
                        foreach (var group in groups)
                        {
                            yield return new SeparatorVM(group.Key);
                            foreach (var itemVM in group)
                                yield return itemVM;
                        }

                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// True only when the Directory tab is selected and this list is the parent's current
        /// directory.
        /// </summary>
        public bool IsCurrentDirectory => directory.appNav.NavBar.SelectedItem == NavBarItems.Directory && directory.CurrentDirectory == this;

        public string DirectoryName
        {
            get => _directoryName;
            set => SetProperty(ref _directoryName, value);
        }

        public int DirectoryId { get; set; }

        /// <summary>
        /// Read through from the parent; Directory_PropertyChanged raises the refresh when it
        /// changes.
        /// </summary>
        public string SearchText => directory.SearchText;

        public DirectoryItemGrouping ItemGrouping
        {
            get => _itemGrouping;
            set => SetProperty(ref _itemGrouping, value);
        }

        public DirectoryListVM(DirectoryVM directory, IBusinessType directoryType)
        {
            this.directory = directory;

            DirectoryId = directoryType.ID;
            DirectoryName = directoryType.Name;
            // Subscribes to the parent so that search and current-directory changes reach this
            // list's bindings.
            this.directory.PropertyChanged += Directory_PropertyChanged;

            ShowDirectory = new RelayCommand(OnShowDirectory);
            SetGrouping = new RelayCommand<DirectoryItemGrouping>(OnSetGrouping);
        }

        /// <summary>
        /// Only two of the parent's properties matter here; every other change is ignored.
        /// </summary>
        internal void Directory_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DirectoryVM.SearchText))
                OnPropertyChanged(nameof(FilteredItems));

            else if (e.PropertyName == nameof(DirectoryVM.CurrentDirectory))
                OnPropertyChanged(nameof(IsCurrentDirectory));
        }

        public void OnShowDirectory()
        {
            directory.appNav.ShowDirectory(this);
        }

        /// <summary>
        /// The ItemGrouping setter only announces itself, so the grouped view must be raised here
        /// explicitly.
        /// </summary>
        private void OnSetGrouping(DirectoryItemGrouping value)
        {
            ItemGrouping = value;
            OnPropertyChanged(nameof(FilteredItems));
        }
    }
}
