/*
 * Holds the view models for all call history records and exposes a sorted, filtered, date-grouped
 * view of them for binding. LoadCallHistoryItems fetches the records from the call history service
 * and rebuilds the list; configuration refresh events trigger it. FilteredHistory is rebuilt on
 * every enumeration, so any change to the items, the search text or the missed-call filter raises
 * change notifications for it and for DeleteAllEnabled. Deletion is optimistic: items leave the
 * list at once, the server is asked afterwards, and copies are put back if the server does not
 * answer OK. callHistoryItemsLock guards the collection during reads, reloads and deletes.
 */
using Melralix.UI.Enumerations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Melralix.UI.Navigation;
using Melralix.Models.CallHistory;
using Melralix.UI.Settings;
using Melralix.UI.Services;
using Melralix.UI.Localization;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Melralix.UI.ViewModels
{
    public class CallHistoryVM : BaseVM, ICallHistory
    {
        private readonly IAppNavigationService appNav;
        private readonly ICallHistoryNavigationService callHistoryNav;
        private readonly ICallHistoryService callHistoryService;
        private readonly IConfigManager configManager;

        /// <summary>
        /// Shared by FilteredHistory, LoadCallHistoryItems and DeleteItemsTask so a reload or
        /// delete cannot change the collection while it is being read.
        /// </summary>
        private object callHistoryItemsLock = new object();
        private ObservableCollection<CallHistoryItemVM> _callHistoryItems = new ObservableCollection<CallHistoryItemVM>();
        private FrameworkElement _currentView = null;
        private string _searchText = null;
        private CallHistoryFilterType _filterType;

        public event Action CallHistoryUpdated;

        public ICommand SetFilterType { get; }
        public ICommand DeleteAllHistoryCommand { get; }
        public ICommand AddContactCommand { get; }

        public DialogButtonVM DeleteAllButton { get; set; }

        public ObservableCollection<CallHistoryItemVM> CallHistoryItems
        {
            get => _callHistoryItems;
            // Moves the change handler from the old collection to the new one so only the current
            // collection drives refreshes. Replacing the collection also changes the filtered
            // view, hence the FilteredHistory notification; DeleteItemsTask relies on this path.
            private set
            {
                // Stop watching for changes on the old list
                if (_callHistoryItems != null)
                    _callHistoryItems.CollectionChanged -= CallHistoryItemsChanged;

                SetProperty(ref _callHistoryItems, value);

                // Set up to look for changes on the new list
                _callHistoryItems.CollectionChanged += CallHistoryItemsChanged;

                OnPropertyChanged("FilteredHistory");
            }
        }

        /// <summary>
        /// An iterator: each enumeration re-sorts newest first, keeps only incoming calls with zero
        /// duration when the filter is Missed, applies the search case-insensitively to name or
        /// address, then puts a SeparatorVM before the first item of each date label. Because the
        /// yields sit inside the lock, the lock is held until enumeration finishes.
        /// </summary>
        public IEnumerable<ObservableRecipient> FilteredHistory
        {
            get
            {
                lock (callHistoryItemsLock)
                {
                    var sortedCallHistory = CallHistoryItems.OrderByDescending(x => x.CreatedTimeStamp).ToList();

                    if (FilterType == CallHistoryFilterType.Missed)
                        sortedCallHistory = sortedCallHistory.Where(x => !x.Outgoing && x.Duration == 0).ToList();

                    if (!string.IsNullOrWhiteSpace(SearchText))
                    {
                        string filterLower = SearchText.ToLower();
                        sortedCallHistory = sortedCallHistory.Where(x => x.DisplayName.ToLower().Contains(filterLower) || x.RemoteAddress.ToLower().Contains(filterLower)).ToList();
                    }

                    // Midnight at the start of tomorrow, so every call from today is less than one
                    // day old and truncates to 0. A call made yesterday at 15:00 gives 1 day 9
                    // hours, which is 1.375 days and truncates to 1.
                    var startTime = DateTime.Today.AddDays(1);
                    // Keyed on the label text, so if several day counts map to the same text, only
                    // the first item with that label gets a separator.
                    var dateGroups = new HashSet<string>();
                    foreach (var callHistoryVM in sortedCallHistory)
                    {
                        var timeSinceCall = startTime - callHistoryVM.CreatedTimeStamp;
                        var daysOld = (int)timeSinceCall.TotalDays;
                        var dateSeparationString = TextUtilities.GetDateDividerBarText(daysOld);
                        if (!dateGroups.Contains(dateSeparationString))
                        {
                            dateGroups.Add(dateSeparationString);
                            yield return new SeparatorVM(dateSeparationString);
                        }

                        yield return callHistoryVM;
                    }
                }
            }
        }

        public FrameworkElement CurrentView
        {
            get => _currentView;
            set
            {
                // The view is pushed to the main window's panel before it is stored here.
                appNav.MainWindow.CurrentPanel = value;
                OnPropertyChanged("DeleteAllEnabled");
                SetProperty(ref _currentView, value);
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                SetProperty(ref _searchText, value);
                OnPropertyChanged("FilteredHistory");
                OnPropertyChanged("DeleteAllEnabled");
            }
        }

        /// <summary>
        /// Counts the whole filtered sequence, separators included; the result is still correct
        /// because a separator is only yielded ahead of an item. Reading the property also copies
        /// the result onto DeleteAllButton, so the button follows whenever a binding re-reads this
        /// value.
        /// </summary>
        public bool DeleteAllEnabled
        {
            get
            {
                var deleteEnabled = FilteredHistory.Count() > 0;
                if (DeleteAllButton != null)
                    DeleteAllButton.IsEnabled = deleteEnabled;
                return deleteEnabled;
            }
        }

        public CallHistoryFilterType FilterType
        {
            get => _filterType;
            set
            {
                SetProperty(ref _filterType, value);
                OnPropertyChanged("FilteredHistory");
                OnPropertyChanged("DeleteAllEnabled");
            }
        }

        public CallHistoryVM(IAppNavigationService appNav, ICallHistoryNavigationService callHistoryNav, ICallHistoryService callHistoryService, IConfigManager configManager) : base(appNav)
        {
            // Registers this instance with the navigation service so other views can reach the
            // call history.
            appNav.CallHistory = this;

            this.appNav = appNav;
            this.callHistoryNav = callHistoryNav;
            this.callHistoryService = callHistoryService;
            this.configManager = configManager;

            SetFilterType = new RelayCommand<CallHistoryFilterType>(OnSetFilterType);
            DeleteAllHistoryCommand = new RelayCommand(OnDeleteAllHistory);
            // A full refresh reloads the list and clears the search text; a user-data refresh only
            // reloads.
            configManager.RequestRefresh += LoadCallHistoryItems;
            configManager.RequestRefresh += ClearUserData;
            configManager.RequestRefreshUserData += LoadCallHistoryItems;

            // Setting the filter through the property raises the notifications. DeleteAllButton is
            // still null at this point, so the DeleteAllEnabled getter skips it.
            FilterType = CallHistoryFilterType.All;

            // The button starts with the enabled state of the list as it is now, which is still
            // empty before any load.
            DeleteAllButton = new DialogButtonVM(DeleteAllEnabled);
        }

        /// <summary>
        /// The fetch is awaited outside the lock, because a lock block cannot contain an await.
        /// Clear raises one reset notification; the handler is then detached so adding each item
        /// does not refresh the view again, and a single notification is raised after the loop. If
        /// the fetch returns null, the method returns early and leaves the list cleared.
        /// </summary>
        public async void LoadCallHistoryItems()
        {
            var items = await callHistoryService.FetchItems();
            lock (callHistoryItemsLock)
            {
                CallHistoryItems.Clear();

                // Stop watching for changes on the list
                CallHistoryItems.CollectionChanged -= CallHistoryItemsChanged;

                if (items == null)
                {
                    Console.WriteLine("Call History list fetch failed");
                    return;
                }

                foreach (var item in items)
                {
                    // Each fetched entry is cast to CallHistoryItem and wrapped with this list as
                    // its owner, so its delete command can call back into DeleteItemsTask.
                    var callHistoryItemVM = new CallHistoryItemVM((CallHistoryItem)item, this, appNav, callHistoryNav, configManager);
                    CallHistoryItems.Add(callHistoryItemVM);
                }

                // Set up to look for changes again
                CallHistoryItems.CollectionChanged += CallHistoryItemsChanged;
            }

            // The filtered history wouldn't know that the item list had changed
            OnPropertyChanged("FilteredHistory");
            OnPropertyChanged("DeleteAllEnabled");

            // Raised only after a successful load.
            CallHistoryUpdated?.Invoke();
        }

        private void CallHistoryItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("FilteredHistory");
            OnPropertyChanged("DeleteAllEnabled");
        }

        /// <summary>
        /// RelayCommand&lt;T&gt; passes the command parameter straight through as the new filter.
        /// </summary>
        private void OnSetFilterType(CallHistoryFilterType value)
        {
            FilterType = value;
        }

        /// <summary>
        /// Deletes only what is visible right now, so the missed-call filter and the search text
        /// both limit it; SeparatorVM entries are skipped by the type test. DeleteAllEnabled is
        /// re-raised whether or not the user confirmed.
        /// </summary>
        private async void OnDeleteAllHistory()
        {
            var title = Localization.Localization.GetString(Names.CallHistoryDeleteAllConfirmTitle);
            var message = Localization.Localization.GetString(Names.CallHistoryDeleteAllConfirmMessage);
            var buttonText = Localization.Localization.GetString(Names.CallHistoryDeleteAllConfirmButton);

            if (await appNav.ShowMessageWithResult(title, message, buttonText))
            {
                var ids = new List<int>();
                foreach (ObservableRecipient baseChild in FilteredHistory)
                {
                    if (baseChild is CallHistoryItemVM item)
                        ids.Add(item.ID);
                }

                DeleteItemsTask(ids.ToArray());
            }

            OnPropertyChanged("DeleteAllEnabled");
        }

        /// <summary>
        /// Splits the current items into survivors and copies of the ones to delete. Assigning a
        /// new collection through the setter raises one refresh instead of one per removal. The
        /// copies are made before the server call so that the view models can be rebuilt if it
        /// fails.
        /// </summary>
        public async void DeleteItemsTask(int[] ids)
        {
            // Make a copy of the deleted items for reference in case the delete fails
            var itemCopies = new List<CallHistoryItem>();
            // Make a new whole new collection object instead of modifying the current one
            var callHistoryItems = new ObservableCollection<CallHistoryItemVM>();

            lock (callHistoryItemsLock)
            {
                foreach (CallHistoryItemVM call in CallHistoryItems)
                {
                    // This is a linear LINQ Contains over the array, so duplicate IDs in ids do no
                    // harm.
                    if (ids.Contains(call.ID))
                        itemCopies.Add(call.Model.Copy());
                    else
                        callHistoryItems.Add(call);
                }

                CallHistoryItems = callHistoryItems;
            }

            // Delete the call history on the server
            var status = await callHistoryService.DeleteItems(ids.ToArray());
            // Any status other than 200 OK, including other success codes, counts as a failure.
            if (status != System.Net.HttpStatusCode.OK)
            {
                // Delete failed, restore removed calls
                lock (callHistoryItemsLock)
                {
                    // Restored items go to the end of the current collection; their order does not
                    // matter because FilteredHistory re-sorts, and each Add triggers a refresh
                    // through the collection handler.
                    foreach (CallHistoryItem item in itemCopies)
                        CallHistoryItems.Add(new CallHistoryItemVM(item, this, appNav, callHistoryNav, configManager));
                }

                var title = Localization.Localization.GetString(Names.CallHistoryDeleteErrorTitle);
                var message = Localization.Localization.GetString(Names.CallHistoryDeleteErrorMessage);
                appNav.ShowMessage(title, message);
            }
        }

        /// <summary>
        /// Runs on a full refresh; setting through the property also refreshes the filtered view
        /// and DeleteAllEnabled.
        /// </summary>
        private void ClearUserData()
        {
            SearchText = "";
        }
    }
}
