/*
 * Turns five contact operations into Tasks: fetching the list, and fetching, adding, editing or
 * deleting an item. Each call creates a task id and registers a completion source under that id in
 * that operation's dictionary. It then posts the matching worker method to the engine's event
 * queue and returns the source's task. The constructor wraps each operation's completion method in
 * its own signal connection and queues connectSignals, so hookup happens through the queue as
 * well.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using global::Melralix.Models.Common;
using global::Melralix.Models.Contact;

namespace Melralix
{
	public partial class ContactsService : IContactsService
	{
		private Engine m_engine;
		/// <summary>
		/// Pending list fetches keyed by task id.
		/// </summary>
		private ConcurrentDictionary<string, ContactListSource> m_fetchListCompletionSources;
		private RnSignalConnection m_listReceivedSignal;
		private ConcurrentDictionary<string, ContactItemSource> m_fetchItemCompletionSources;
		private RoSignalConnection m_itemReceivedSignal;
		/// <summary>
		/// Pending adds are kept apart from pending item fetches, although both use
		/// ContactItemSource.
		/// </summary>
		private ConcurrentDictionary<string, ContactItemSource> m_addItemCompletionSources;
		private RoSignalConnection m_addItemReceivedSignal;
		/// <summary>
		/// Edit and delete finish with an HttpStatusCode, so they use status sources and
		/// SignalConnectionTracker connections.
		/// </summary>
		private ConcurrentDictionary<string, StatusCompletionSource> m_editItemCompletionSources;
		private SignalConnectionTracker m_editItemReceivedSignal;
		private ConcurrentDictionary<string, StatusCompletionSource> m_deleteItemCompletionSources;
		private SignalConnectionTracker m_deleteItemSignal;

		public unsafe ContactsService(Engine engine)
		{
			this.m_engine = engine;
			// Every dictionary is created before any connection exists or connectSignals is
			// queued.
			this.m_fetchListCompletionSources = new ConcurrentDictionary<string, ContactListSource>();
			this.m_fetchItemCompletionSources = new ConcurrentDictionary<string, ContactItemSource>();
			this.m_addItemCompletionSources = new ConcurrentDictionary<string, ContactItemSource>();
			this.m_editItemCompletionSources = new ConcurrentDictionary<string, StatusCompletionSource>();
			this.m_deleteItemCompletionSources = new ConcurrentDictionary<string, StatusCompletionSource>();
			// Each connection wraps one completion method and is held in a field, keeping its
			// delegate reachable while the service lives.
			this.m_listReceivedSignal = new RnSignalConnection(new RnCallbackHandle.Delegate(this.fetchListCompletion));
			this.m_itemReceivedSignal = new RoSignalConnection(new RoCallbackHandle.Delegate(this.fetchItemCompletion));
			this.m_addItemReceivedSignal = new RoSignalConnection(new RoCallbackHandle.Delegate(this.addItemCompletion));
			this.m_editItemReceivedSignal = new SignalConnectionTracker(new DelegateMarshaler.Delegate(this.editItemCompletion));
			this.m_deleteItemSignal = new SignalConnectionTracker(new DelegateMarshaler.Delegate(this.deleteItemCompletion));
			object[] args = new object[0];
			this.m_engine.m_eventQueue.PostEvent(new Action(this.connectSignals), args);
			// Keeps the instance reachable until the constructor has finished.
			GC.KeepAlive(this);
		}

		public virtual Task<IEnumerable<IContactItem>> FetchList()
		{
			// The task id alone is the argument, and the source is registered before the post, so
			// it exists before fetchListTask can run.
			string taskId = Module1.NewTaskId();
			object[] args = new object[] { taskId };
			ContactListSource source = Module1.RegisterContactListSource(taskId, this.m_fetchListCompletionSources, "Melralix::ContactsService::FetchList");
			this.m_engine.m_eventQueue.PostEvent(new Action<string>(this.fetchListTask), args);
			Task<IEnumerable<IContactItem>> task = source.completionSource.Task;
			GC.KeepAlive(this);
			return task;
		}

		public virtual Task<IContactItem> FetchItem(int contactID)
		{
			string taskId = Module1.NewTaskId();
			// The queued action takes one parameter, so the contact id and the task id travel
			// together in one GuidTaskParam.
			GuidTaskParam<int> param = new GuidTaskParam<int>(contactID, taskId);
			object[] args = new object[] { param };
			ContactItemSource source = Module1.RegisterContactItemSource(taskId, this.m_fetchItemCompletionSources, "Melralix::ContactsService::FetchItem");
			this.m_engine.m_eventQueue.PostEvent(new Action<GuidTaskParam<int>>(this.fetchItemTask), args);
			Task<IContactItem> task = source.completionSource.Task;
			GC.KeepAlive(this);
			return task;
		}

		public virtual Task<IContactItem> AddItem(IContactItem contact)
		{
			string taskId = Module1.NewTaskId();
			// Same pattern as FetchItem, with the whole contact as payload. The returned task
			// finishes only when the source in the add dictionary is completed.
			GuidTaskParam<IContactItem> param = new GuidTaskParam<IContactItem>(contact, taskId);
			object[] args = new object[] { param };
			ContactItemSource source = Module1.RegisterContactItemSource(taskId, this.m_addItemCompletionSources, "Melralix::ContactsService::AddItem");
			this.m_engine.m_eventQueue.PostEvent(new Action<GuidTaskParam<IContactItem>>(this.addItemTask), args);
			Task<IContactItem> task = source.completionSource.Task;
			GC.KeepAlive(this);
			return task;
		}

		public virtual Task<HttpStatusCode> DeleteItem(int contactID)
		{
			string taskId = Module1.NewTaskId();
			// Registers in the delete dictionary; the task finishes with a status code rather than
			// a contact.
			GuidTaskParam<int> param = new GuidTaskParam<int>(contactID, taskId);
			object[] args = new object[] { param };
			StatusCompletionSource source = Module1.RegisterStatusSource(taskId, this.m_deleteItemCompletionSources, "Melralix::ContactsService::DeleteItem");
			this.m_engine.m_eventQueue.PostEvent(new Action<GuidTaskParam<int>>(this.deleteItemTask), args);
			Task<HttpStatusCode> task = source.completionSource.Task;
			GC.KeepAlive(this);
			return task;
		}

		public virtual Task<HttpStatusCode> EditItem(IContactItem contact)
		{
			string taskId = Module1.NewTaskId();
			// Like DeleteItem, but registers in the edit dictionary, so the edit and delete
			// completions stay separate.
			GuidTaskParam<IContactItem> param = new GuidTaskParam<IContactItem>(contact, taskId);
			object[] args = new object[] { param };
			StatusCompletionSource source = Module1.RegisterStatusSource(taskId, this.m_editItemCompletionSources, "Melralix::ContactsService::EditItem");
			this.m_engine.m_eventQueue.PostEvent(new Action<GuidTaskParam<IContactItem>>(this.editItemTask), args);
			Task<HttpStatusCode> task = source.completionSource.Task;
			GC.KeepAlive(this);
			return task;
		}
	}
}
