/*
 * Reads and deletes call history through the engine, using the same request-and-reply scheme for
 * both operations. Each public call files a pending completion source under a fresh ID in its own
 * dictionary, queues the backend request with that ID and returns the task. Two engine signals,
 * connected together on the queue's thread, carry the replies back to the completion methods,
 * which match them by ID.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Melralix.Models.CallHistory;
using Melralix.Models.Common;

namespace Melralix
{
	public class CallHistoryService : ICallHistoryService
	{
		private Engine m_engine;
		private ConcurrentDictionary<string, CallHistoryRequest> m_fetchItemsCompletionSources = new ConcurrentDictionary<string, CallHistoryRequest>();
		private RnSignalConnection m_itemsReceivedSignal;
		/// <summary>
		/// Pending deletions, which are completed with a status code instead of a list.
		/// </summary>
		private ConcurrentDictionary<string, StatusCompletionSource> m_deleteItemsCompletionSources = new ConcurrentDictionary<string, StatusCompletionSource>();
		private SignalConnectionTracker m_itemsDeletedSignal;

		public unsafe CallHistoryService(Engine engine)
		{
			m_engine = engine;
			m_itemsReceivedSignal = new RnSignalConnection(new RnCallbackHandle.Delegate(fetchItemsCompletion));
			m_itemsDeletedSignal = new SignalConnectionTracker(new DelegateMarshaler.Delegate(deleteItemsCompletion));
			m_engine.m_eventQueue.PostEvent(new Action(connectSignals));
		}

		public virtual Task<IEnumerable<ICallHistoryItem>> FetchItems()
		{
			string guid = Module1.NewTaskId();
			CallHistoryRequest request = Module1.RegisterCallHistorySource(guid, m_fetchItemsCompletionSources, "Melralix::CallHistoryService::FetchItems");
			m_engine.m_eventQueue.PostEvent(new Action<string>(fetchItemsTask), guid);
			return request.completionSource.Task;
		}

		public virtual Task<HttpStatusCode> DeleteItems(IEnumerable<int> callIDs)
		{
			string guid = Module1.NewTaskId();
			StatusCompletionSource request = Module1.RegisterStatusSource(guid, m_deleteItemsCompletionSources, "Melralix::CallHistoryService::DeleteItems");
			// GuidTaskParam carries the request ID and the call IDs as one argument, because the
			// queued delegate takes a single parameter.
			m_engine.m_eventQueue.PostEvent(new Action<GuidTaskParam<IEnumerable<int>>>(deleteItemsTask), new GuidTaskParam<IEnumerable<int>>(callIDs, guid));
			return request.completionSource.Task;
		}

		private void connectSignals()
		{
			m_itemsReceivedSignal.Connect(m_engine, EngineSignal.CallHistoryReceived);
			m_itemsDeletedSignal.Connect(m_engine, EngineSignal.CallHistoryDeleted);
		}

		private void fetchItemsTask(string guid)
		{
			m_engine.m_backend.CallHistoryGet(guid);
		}

		private void deleteItemsTask(GuidTaskParam<IEnumerable<int>> param)
		{
			m_engine.m_backend.CallHistoryDelete(param.Guid, param.Param);
		}

		private unsafe void fetchItemsCompletion(std.RnValue* value)
		{
			// A reply whose ID is not pending, or was already answered, is ignored.
			if (m_fetchItemsCompletionSources.TryRemove((string)value->RequestId.Target, out CallHistoryRequest request))
				lock (request.@lock)
					request.completionSource.TrySetResult((IEnumerable<ICallHistoryItem>)value->Result.Target);
		}

		private unsafe void deleteItemsCompletion(std.MarshaledCallbackData* value)
		{
			// Deletion replies are finished by a shared helper in ContactsService. It is given
			// this service's dictionary so it can look up the pending request.
			ContactsService.completeStatus(m_deleteItemsCompletionSources, value);
		}
	}
}
