/*
 * Bundles several engine-backed services that follow one request-and-reply pattern, together with
 * the event queue they post to. Each fetch or search call creates a fresh request ID, files a
 * completion source under it, posts a backend request to the queue and returns the task. A native
 * signal later calls back through a pinned delegate with the result. Each callback handle keeps
 * its delegate alive for native code, and each signal class disconnects before releasing that
 * delegate. Fetch-source classes pair a completion source with a lock. The file also holds a
 * COM-backed system summary.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Melralix
{
    /// <summary>
    /// Carries the request ID together with both search arguments, because the queued delegate
    /// takes one parameter.
    /// </summary>
    internal class SearchTaskParams
    {
        public string guid;
        public string param1;
        public string param2;

        public SearchTaskParams(string guid, string param1, string param2)
        {
            this.guid = guid;
            this.param1 = param1;
            this.param2 = param2;
        }
    }


    public partial class DirectoryService : Models.Directory.IDirectoryService
    {
        private Engine m_engine;
        /// <summary>
        /// Each request kind has its own pending map keyed by request ID, so a reply completes only
        /// tasks of its own kind.
        /// </summary>
        private ConcurrentDictionary<string, CategoryFetchSource> m_fetchCategorySources;
        private CategoryReceivedSignal m_categoryReceivedSignal;
        private ConcurrentDictionary<string, ItemFetchSource> m_fetchListSources;
        private ListReceivedSignal m_listReceivedSignal;
        /// <summary>
        /// Search and FetchList share a result type and signal class, but keep separate maps and
        /// callbacks so their replies do not mix.
        /// </summary>
        private ConcurrentDictionary<string, ItemFetchSource> m_searchSources;
        private ListReceivedSignal m_searchReceivedSignal;
        private ConcurrentDictionary<string, TypeFetchSource> m_fetchTypeSources;
        private TypeReceivedSignal m_typeReceivedSignal;

        public unsafe DirectoryService(Engine engine)
        {
            m_engine = engine;
            m_fetchCategorySources = new ConcurrentDictionary<string, CategoryFetchSource>();
            m_fetchListSources = new ConcurrentDictionary<string, ItemFetchSource>();
            m_searchSources = new ConcurrentDictionary<string, ItemFetchSource>();
            m_fetchTypeSources = new ConcurrentDictionary<string, TypeFetchSource>();
            m_categoryReceivedSignal = new CategoryReceivedSignal(new CategoryCallbackHandle.Delegate(fetchCategoriesCompletion));
            m_listReceivedSignal = new ListReceivedSignal(new ListCallbackHandle.Delegate(fetchListCompletion));
            m_searchReceivedSignal = new ListReceivedSignal(new ListCallbackHandle.Delegate(searchCompletion));
            m_typeReceivedSignal = new TypeReceivedSignal(new TypeCallbackHandle.Delegate(fetchTypesCompletion));
            // The empty array is the argument list for a delegate with no parameters. Connecting
            // is queued first, so it comes before any request this instance posts later.
            m_engine.m_eventQueue.PostEvent(new Action(connectSignals), new object[0]);
        }

        public virtual Task<IEnumerable<Models.Directory.IBusinessCategory>> FetchCategories()
        {
            string guid = Module1.NewTaskId();
            CategoryFetchSource source = Module1.CreateBusinessCategorySource(guid, m_fetchCategorySources, "Melralix::DirectoryService::FetchCategories");
            // The ID is the single argument fetchCategoriesTask receives when the queue runs it.
            m_engine.m_eventQueue.PostEvent(new Action<string>(fetchCategoriesTask), new object[] { guid });
            return source.completionSource.Task;
        }

        public virtual Task<IEnumerable<Models.Directory.IDirectoryItem>> FetchList()
        {
            string guid = Module1.NewTaskId();
            ItemFetchSource source = Module1.CreateDirectoryItemSource(guid, m_fetchListSources, "Melralix::DirectoryService::FetchList");
            m_engine.m_eventQueue.PostEvent(new Action<string>(fetchListTask), new object[] { guid });
            return source.completionSource.Task;
        }

        public virtual Task<IEnumerable<Models.Directory.IDirectoryItem>> Search(string param1, string param2)
        {
            string guid = Module1.NewTaskId();
            // The ID goes both into the parameters, for the backend request, and into the map as
            // the key of the pending task.
            SearchTaskParams searchParams = new SearchTaskParams(guid, param1, param2);
            ItemFetchSource source = Module1.CreateDirectoryItemSource(guid, m_searchSources, "Melralix::DirectoryService::Search");
            m_engine.m_eventQueue.PostEvent(new Action<SearchTaskParams>(searchTask), new object[] { searchParams });
            return source.completionSource.Task;
        }

        public virtual Task<IEnumerable<Models.Directory.IBusinessType>> FetchTypes()
        {
            string guid = Module1.NewTaskId();
            TypeFetchSource source = Module1.CreateBusinessTypeSource(guid, m_fetchTypeSources, "Melralix::DirectoryService::FetchTypes");
            m_engine.m_eventQueue.PostEvent(new Action<string>(fetchTypesTask), new object[] { guid });
            return source.completionSource.Task;
        }
    }

    /// <summary>
    /// Lets native code call a managed delegate. The GCHandle keeps the delegate from being
    /// collected while the function pointer taken from it may be called.
    /// </summary>
    internal class CategoryCallbackHandle : IDisposable
    {
        global::System.Runtime.InteropServices.GCHandle m_gcHandle;
        IntPtr m_managedPointer = System.IntPtr.Zero;
        public CategoryCallbackHandle(global::System.Delegate del)
        {
            m_gcHandle = System.Runtime.InteropServices.GCHandle.Alloc(del);
            // The pointer stays valid only while the delegate is alive, which the handle above
            // ensures until it is freed.
            m_managedPointer = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(del);
        }

        ~CategoryCallbackHandle()
        {
            // If Dispose was never called, the finalizer path frees the handle.
            Dispose(false);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            m_gcHandle.Free();
        }

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer is suppressed, so the finalizer does not
            // free the handle a second time.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The signature that native code calls, receiving a pointer to the category result.
        /// </summary>
        public unsafe delegate void Delegate(std.BusinessCategoryResult* data);
    }


    internal partial class CategoryReceivedSignal : CategoryCallbackHandle
    {
        /// <summary>
        /// The native connection this signal was attached through.
        /// </summary>
        unsafe CstiSignalConnection* m_signalConnection;

        /// <summary>
        /// Disconnects before freeing the delegate handle, so native code stops calling before the
        /// delegate can be collected. The finally still frees the handle if disconnecting throws.
        /// Both branches do the same work and differ only in the flag passed on.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Disconnect();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }

            try
            {
                Disconnect();
            }
            finally
            {
                base.Dispose(false);
            }
        }

    }


    /// <summary>
    /// The same pinning scheme as the category handle, for directory item results. The list signal
    /// and the search signal are each built on it.
    /// </summary>
    internal class ListCallbackHandle : IDisposable
    {
        global::System.Runtime.InteropServices.GCHandle m_gcHandle;
        IntPtr m_managedPointer = System.IntPtr.Zero;
        public ListCallbackHandle(global::System.Delegate del)
        {
            m_gcHandle = System.Runtime.InteropServices.GCHandle.Alloc(del);
            m_managedPointer = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(del);
        }

        ~ListCallbackHandle()
        {
            Dispose(false);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Once freed, the function pointer must no longer be called from native code.
            m_gcHandle.Free();
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Native code passes a directory item result through this signature.
        /// </summary>
        public unsafe delegate void Delegate(std.DirectoryItemResult* data);
    }


    internal partial class ListReceivedSignal : ListCallbackHandle
    {
        unsafe CstiSignalConnection* m_signalConnection;

        /// <summary>
        /// Disconnects first, then releases the pinned delegate, even if disconnecting throws.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Disconnect();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }

            try
            {
                Disconnect();
            }
            finally
            {
                base.Dispose(false);
            }
        }

    }


    /// <summary>
    /// The same pinning scheme, for business type results.
    /// </summary>
    internal class TypeCallbackHandle : IDisposable
    {
        global::System.Runtime.InteropServices.GCHandle m_gcHandle;
        IntPtr m_managedPointer = System.IntPtr.Zero;
        public TypeCallbackHandle(global::System.Delegate del)
        {
            m_gcHandle = System.Runtime.InteropServices.GCHandle.Alloc(del);
            m_managedPointer = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(del);
        }

        ~TypeCallbackHandle()
        {
            Dispose(false);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            m_gcHandle.Free();
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        public unsafe delegate void Delegate(std.BusinessTypeResult* data);
    }

    internal partial class TypeReceivedSignal : TypeCallbackHandle
    {
        unsafe CstiSignalConnection* m_signalConnection;

        /// <summary>
        /// Same order as the other signals: stop native calls, then unpin the delegate.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Disconnect();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }

            try
            {
                Disconnect();
            }
            finally
            {
                base.Dispose(false);
            }
        }

    }

}


/// <summary>
/// A pending category request: the task's completion source and a lock that the completion code
/// takes before setting the result.
/// </summary>
internal class CategoryFetchSource
{
    public System.Threading.Tasks.TaskCompletionSource<System.Collections.Generic.IEnumerable<Melralix.Models.Directory.IBusinessCategory>> completionSource;
    public System.Object @lock = new System.Object();
}



/// <summary>
/// The pending form shared by FetchList and Search.
/// </summary>
internal class ItemFetchSource
{
    public System.Threading.Tasks.TaskCompletionSource<System.Collections.Generic.IEnumerable<Melralix.Models.Directory.IDirectoryItem>> completionSource;
    public System.Object @lock = new System.Object();
}



/// <summary>
/// The pending form used by FetchTypes.
/// </summary>
internal class TypeFetchSource
{
    public System.Threading.Tasks.TaskCompletionSource<System.Collections.Generic.IEnumerable<Melralix.Models.Directory.IBusinessType>> completionSource;
    public System.Object @lock = new System.Object();
}


namespace Melralix.SystemInfo
{
    /// <summary>
    /// Summarises processors, memory and video devices as one line, and undoes COM initialization
    /// on disposal when the flag shows it was done.
    /// </summary>
    internal class SystemInfo : IDisposable
    {
        private List<string> m_Processors;
        private string m_Memory;
        private List<string> m_VideoDevices;
        private bool m_COMInitialized;

        [DllImport("ole32.dll")]
        private static extern void CoUninitialize();

        public string getInfo()
        {
            // Both lists must be non-null for Join. Items are joined with commas and no spaces.
            string processors = string.Join(",", m_Processors);
            string videoDevices = string.Join(",", m_VideoDevices);
            // For processors A and B, memory 8 and device C, the result is "A,B - 8 - C".
            return string.Format("{0} - {1} - {2}", processors, m_Memory, videoDevices);
        }

        ~SystemInfo()
        {
            Dispose(false);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Uninitializes only when the flag records an earlier initialization, which keeps the
            // two calls paired.
            if (m_COMInitialized)
            {
                CoUninitialize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

}


namespace Melralix
{
    /// <summary>
    /// Runs posted delegates one after another on a dedicated STA thread driven by a WPF
    /// Dispatcher. Start must finish before PostEvent or Shutdown is called, because both use the
    /// dispatcher that the thread creates.
    /// </summary>
    public class EventQueue : Models.Common.IEventQueue
    {
        private System.Windows.Threading.Dispatcher m_dispatcher;
        private System.Threading.AutoResetEvent m_dispatcherSem;
        private string m_threadName;

        public EventQueue(string threadName)
        {
            m_threadName = threadName;
            m_dispatcherSem = new System.Threading.AutoResetEvent(false);
        }

        public virtual void Start()
        {
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(DispatcherThread));
            thread.Name = m_threadName;
            // The apartment is set before the thread starts, as SetApartmentState requires.
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            // Blocks until the new thread has stored its dispatcher, so m_dispatcher is set by the
            // time Start returns.
            m_dispatcherSem.WaitOne();
        }

        public virtual void Shutdown()
        {
            // Asks the dispatcher to stop, which ends Dispatcher.Run and lets the queue thread
            // exit.
            m_dispatcher.InvokeShutdown();
        }

        public virtual void PostEvent(Delegate func, params object[] args)
        {
            // BeginInvoke returns at once. Delegates posted at the same priority run in posting
            // order on the queue thread.
            m_dispatcher.BeginInvoke(func, args);
        }

        private void DispatcherThread()
        {
            // Reading CurrentDispatcher on this thread creates the thread's dispatcher.
            m_dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            // Releases Start only after the field has been set.
            m_dispatcherSem.Set();
            // Processes posted work until Shutdown is called.
            System.Windows.Threading.Dispatcher.Run();
        }
    }


}


namespace Melralix
{
    public partial class CallBalanceService : Models.CallBalance.ICallBalanceService
    {
        private Engine m_engine;
        /// <summary>
        /// Pending balance requests, keyed by request ID.
        /// </summary>
        private ConcurrentDictionary<string, BalanceFetchSource> m_fetchCompletionSources;
        private BalanceReceivedSignal m_balanceReceivedSignal;

        public unsafe CallBalanceService(Engine engine)
        {
            m_engine = engine;
            m_fetchCompletionSources = new ConcurrentDictionary<string, BalanceFetchSource>();
            m_balanceReceivedSignal = new BalanceReceivedSignal(new BalanceCallbackHandle.Delegate(fetchBalanceCompletion));
            // Connecting is queued ahead of any fetch this instance posts later.
            m_engine.m_eventQueue.PostEvent(new Action(connectSignals), new object[0]);
        }

        public virtual Task<Models.CallBalance.ICallBalanceItem> FetchBalance()
        {
            string guid = Module1.NewTaskId();
            // The task completes only when the balance signal carries this ID back.
            BalanceFetchSource source = Module1.CreateCallBalanceSource(guid, m_fetchCompletionSources, "Melralix::CallBalanceService::FetchBalance");
            m_engine.m_eventQueue.PostEvent(new Action<string>(fetchBalanceTask), new object[] { guid });
            return source.completionSource.Task;
        }
    }

    /// <summary>
    /// Keeps the balance callback delegate alive and callable from native code until it is freed.
    /// </summary>
    internal class BalanceCallbackHandle : IDisposable
    {
        global::System.Runtime.InteropServices.GCHandle m_gcHandle;
        IntPtr m_managedPointer = System.IntPtr.Zero;
        public BalanceCallbackHandle(global::System.Delegate del)
        {
            m_gcHandle = System.Runtime.InteropServices.GCHandle.Alloc(del);
            m_managedPointer = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(del);
        }

        ~BalanceCallbackHandle()
        {
            Dispose(false);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // After this call, native code must no longer call the function pointer.
            m_gcHandle.Free();
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        public unsafe delegate void Delegate(std.CallBalanceResult* data);
    }


    internal partial class BalanceReceivedSignal : BalanceCallbackHandle
    {
        unsafe CstiSignalConnection* m_signalConnection;

        /// <summary>
        /// Disconnects from the engine first, and unpins the delegate afterwards even if
        /// disconnecting throws.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Disconnect();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }

            try
            {
                Disconnect();
            }
            finally
            {
                base.Dispose(false);
            }
        }

    }

}


/// <summary>
/// A pending balance request and the lock its completion takes.
/// </summary>
internal class BalanceFetchSource
{
    public System.Threading.Tasks.TaskCompletionSource<Melralix.Models.CallBalance.ICallBalanceItem> completionSource;
    public System.Object @lock = new System.Object();
}


namespace Melralix
{
    public partial class MessagesService : Models.Message.IMessagesService
    {
        private Engine m_engine;
        /// <summary>
        /// Pending message fetches, keyed by request ID.
        /// </summary>
        private ConcurrentDictionary<string, ItemsFetchSource> m_fetchItemsCompletionSources;
        private ItemsReceivedSignal m_itemsReceivedSignal;

        public unsafe MessagesService(Engine engine)
        {
            m_engine = engine;
            m_fetchItemsCompletionSources = new ConcurrentDictionary<string, ItemsFetchSource>();
            m_itemsReceivedSignal = new ItemsReceivedSignal(new ItemsCallbackHandle.Delegate(fetchItemsCompletion));
            m_engine.m_eventQueue.PostEvent(new Action(connectSignals), new object[0]);
        }

        public virtual Task<IEnumerable<Models.Message.IMessageItem>> FetchItems()
        {
            string guid = Module1.NewTaskId();
            ItemsFetchSource source = Module1.CreatePendingRequest(guid, m_fetchItemsCompletionSources, "Melralix::MessagesService::FetchItems");
            m_engine.m_eventQueue.PostEvent(new Action<string>(fetchItemsTask), new object[] { guid });
            return source.completionSource.Task;
        }

        /// <summary>
        /// Deletion is queued without any reply or task.
        /// </summary>
        public virtual void DeleteMessage(int[] messageIDs)
        {
            m_engine.m_eventQueue.PostEvent(new Action<int[]>(deleteMessageTask), new object[] { messageIDs });
        }

        public virtual void MarkRead(int messageID)
        {
            // A single ID goes through the array overload, so one queued task serves both forms.
            MarkRead(new int[] { messageID });
        }

        public virtual void MarkRead(int[] messageIDs)
        {
            // Queued without a reply, so the caller learns nothing of success.
            m_engine.m_eventQueue.PostEvent(new Action<int[]>(markReadTask), new object[] { messageIDs });
        }

        public virtual void MessageBoxStatusSet([MarshalAs(UnmanagedType.U1)] bool enabled, string welcomeMessage)
        {
            // Both values become the two arguments of the queued delegate, with the flag boxed.
            m_engine.m_eventQueue.PostEvent(new Action<bool, string>(messageBoxStatusSetTask), new object[] { enabled, welcomeMessage });
        }
    }

    /// <summary>
    /// Pins the message-items callback so native code can call it.
    /// </summary>
    internal class ItemsCallbackHandle : IDisposable
    {
        global::System.Runtime.InteropServices.GCHandle m_gcHandle;
        IntPtr m_managedPointer = System.IntPtr.Zero;
        public ItemsCallbackHandle(global::System.Delegate del)
        {
            m_gcHandle = System.Runtime.InteropServices.GCHandle.Alloc(del);
            m_managedPointer = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(del);
        }

        ~ItemsCallbackHandle()
        {
            Dispose(false);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            m_gcHandle.Free();
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        public unsafe delegate void Delegate(std.MessageItemResult* data);
    }


    internal partial class ItemsReceivedSignal : ItemsCallbackHandle
    {
        unsafe CstiSignalConnection* m_signalConnection;

        /// <summary>
        /// Stops the signal before unpinning its delegate, even if stopping throws.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Disconnect();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }

            try
            {
                Disconnect();
            }
            finally
            {
                base.Dispose(false);
            }
        }

    }

}


/// <summary>
/// A pending message fetch and the lock taken around its completion.
/// </summary>
internal class ItemsFetchSource
{
    public System.Threading.Tasks.TaskCompletionSource<System.Collections.Generic.IEnumerable<Melralix.Models.Message.IMessageItem>> completionSource;
    public System.Object @lock = new System.Object();
}
