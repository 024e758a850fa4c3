/*
 * Fetches and edits a blacklist through the engine as an asynchronous request and reply. FetchList
 * files a pending request under a fresh ID, queues the backend fetch with that ID and returns a
 * task. When the engine raises its blacklist-received signal, the completion handler finds the
 * request by the ID carried in the reply and completes the task. Adding and removing items are
 * queued without any reply.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Melralix.Models.Blacklist;

namespace Melralix
{
	public class BlacklistService : IBlacklistService
	{
		private Engine m_engine;
		/// <summary>
		/// Pending fetches, keyed by request ID. An entry leaves the map only when its reply
		/// arrives.
		/// </summary>
		private ConcurrentDictionary<string, BlacklistRequest> m_fetchListCompletionSources = new ConcurrentDictionary<string, BlacklistRequest>();
		private RoSignalConnection m_listReceivedSignal;

		public unsafe BlacklistService(Engine engine)
		{
			m_engine = engine;
			m_listReceivedSignal = new RoSignalConnection(new RoCallbackHandle.Delegate(fetchListCompletion));
			// Connecting is queued, so it runs on the queue's thread ahead of any fetch this
			// instance posts later.
			m_engine.m_eventQueue.PostEvent(new Action(connectSignals));
		}

		public virtual Task<IBlacklist> FetchList()
		{
			string guid = Module1.NewTaskId();
			BlacklistRequest request = Module1.RegisterBlacklistSource(guid, m_fetchListCompletionSources, "Melralix::BlacklistService::FetchList");
			m_engine.m_eventQueue.PostEvent(new Action<string>(fetchListTask), guid);
			return request.completionSource.Task;
		}

		public virtual void AddItems(IBlacklist items)
		{
			m_engine.m_eventQueue.PostEvent(new Action<IBlacklist>(m_engine.m_backend.BlacklistAdd), items);
		}

		public virtual void RemoveItems(IBlacklist items)
		{
			m_engine.m_eventQueue.PostEvent(new Action<IBlacklist>(m_engine.m_backend.BlacklistRemove), items);
		}

		private void connectSignals()
		{
			m_listReceivedSignal.Connect(m_engine, EngineSignal.BlacklistReceived);
		}

		private void fetchListTask(string guid)
		{
			m_engine.m_backend.BlacklistGet(guid);
		}

		private unsafe void fetchListCompletion(std.RoValue* value)
		{
			// TryRemove lets each ID complete at most once. A reply with an unknown or already
			// answered ID is dropped.
			if (m_fetchListCompletionSources.TryRemove((string)value->RequestId.Target, out BlacklistRequest request))
				lock (request.@lock)
					request.completionSource.TrySetResult((IBlacklist)value->Result.Target);
		}
	}
}
