/*
 * Routes event calls to the WPF dispatcher that owns each handler. SafeInvoke walks the invocation
 * list and picks a dispatcher from each handler's target. A DispatcherObject uses its own
 * dispatcher, an IUIBoundary target uses the application's dispatcher, and WPF's nonpublic
 * CanExecuteChanged handler sink uses the dispatcher of the handler it wraps, found by reflection.
 * Handlers owned by another thread are queued with BeginInvoke, and the rest run at once.
 * ViewModelCollection raises CollectionChanged through SafeInvoke, and its bulk methods send one
 * Reset instead of per-item notifications.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Reflection;

namespace Melralix.ViewModels.Common
{
    public class UIBoundary : IUIBoundary
    {
        private static MethodInfo handlerSinkHandlerGetMethod;
        private static Type handlerSinkType;
        private static Application _application;
        /// <summary>
        /// Caches Application.Current on first read. While it is null, it is looked up again on
        /// each access.
        /// </summary>
        private static Application Application
        {
            get
            {
                if (_application == null)
                {
                    _application = Application.Current;
                }
                return _application;
            }
        }

        static UIBoundary()
        {
            // Finds the nonpublic HandlerSink type in the assembly that defines
            // AccessKeyEventArgs. If the nested type is absent, the getter stays null and
            // GetActualHandler returns null.
            handlerSinkType = typeof(AccessKeyEventArgs).Assembly.GetType("System.Windows.Input.CanExecuteChangedEventManager").GetNestedType("HandlerSink", BindingFlags.NonPublic);
            if (handlerSinkType != null)
            {
                handlerSinkHandlerGetMethod = handlerSinkType.GetProperty("Handler").GetGetMethod();
            }
        }

        protected static bool IsHandlerSink(object @object)
        {
            if (@object == null)
            {
                return false;
            }
            return @object.GetType() == handlerSinkType;
        }

        private static EventHandler<EventArgs> GetActualHandler(object handlerSink)
        {
            if (handlerSinkHandlerGetMethod != null)
            {
                return (EventHandler<EventArgs>)handlerSinkHandlerGetMethod.Invoke(handlerSink, new object[0]);
            }
            return null;
        }

        protected static Dispatcher GetDispatcher(Delegate @delegate)
        {
            if (@delegate != null)
            {
                Delegate[] invocationList = @delegate.GetInvocationList();
                foreach (Delegate handler in invocationList)
                {
                    // The checks run in this order for each handler. The first handler that yields
                    // a dispatcher decides for the whole delegate.
                    if (handler.Target is DispatcherObject)
                    {
                        return ((DispatcherObject)handler.Target).Dispatcher;
                    }
                    if (handler.Target is IUIBoundary)
                    {
                        return Application.Dispatcher;
                    }
                    if (IsHandlerSink(handler.Target))
                    {
                        // Recurses into the wrapped handler. If that yields nothing, the loop
                        // moves on to the next handler.
                        Dispatcher dispatcher = GetDispatcher(GetActualHandler(handler.Target));
                        if (dispatcher != null)
                        {
                            return dispatcher;
                        }
                    }
                }
            }
            // Null means no UI owner was found, and SafeInvoke then calls the handler directly.
            return null;
        }

        public static void SafeInvoke(Delegate @event, params object[] args)
        {
            if (@event != null)
            {
                Delegate[] invocationList = @event.GetInvocationList();
                foreach (Delegate @delegate in invocationList)
                {
                    Dispatcher dispatcher = GetDispatcher(@delegate);
                    // CheckAccess is true on the dispatcher's own thread, so UI-thread callers run
                    // handlers synchronously. Calls from other threads are posted and run after
                    // SafeInvoke returns, in queue order.
                    if (dispatcher != null && !dispatcher.CheckAccess())
                    {
                        dispatcher.BeginInvoke(@delegate, args);
                    }
                    else
                    {
                        // DynamicInvoke wraps any exception thrown by the handler in a
                        // TargetInvocationException.
                        @delegate.DynamicInvoke(args);
                    }
                }
            }
        }
    }
    public class ViewModelCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>, IUIBoundary
    {
        public ViewModelCollection()
            : base()
        {
        }

        public ViewModelCollection(System.Collections.Generic.IEnumerable<T> collection)
            : base(collection)
        {
        }

        public ViewModelCollection(System.Collections.Generic.List<T> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Replaces the base event so that subscribers are notified by OnCollectionChanged below
        /// through SafeInvoke.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Adds straight to Items, skipping per-item change events, then raises one refresh. Adding
        /// 100 items therefore sends one Reset instead of 100 Add notifications.
        /// </summary>
        public void AddRange(System.Collections.Generic.IEnumerable<T> range)
        {
            foreach (var item in range)
            {
                this.Items.Add(item);
            }
            ForceRefresh();
        }

        /// <summary>
        /// The clear raises nothing itself. The Reset from AddRange covers both the clear and the
        /// adds, even when range is empty.
        /// </summary>
        public void Reset(System.Collections.Generic.IEnumerable<T> range)
        {
            this.Items.Clear();
            this.AddRange(range);
        }

        public void RemoveRange(System.Collections.Generic.IEnumerable<T> range)
        {
            foreach (var item in range)
            {
                this.Items.Remove(item);
            }
            this.ForceRefresh();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // BlockReentrancy marks the collection busy only while SafeInvoke runs. Handlers
            // queued with BeginInvoke run after the block is released.
            using (this.BlockReentrancy())
            {
                UIBoundary.SafeInvoke(CollectionChanged, new object[]
                {
                    this,
                    e
                });
            }
        }

        /// <summary>
        /// Count and Item[] are the names WPF bindings watch for the count and the indexer. Reset
        /// then tells views to reread every item.
        /// </summary>
        public void ForceRefresh()
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
