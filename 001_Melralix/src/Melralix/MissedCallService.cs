/*
 * Exposes missed-call counting as tasks. FetchCount registers a pending completion under a fresh
 * ID, queues fetchCountTask on the engine's event queue, and returns the task without waiting. The
 * constructor wraps fetchCountCompletion in a native signal handle and queues connectSignals.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Melralix.Models.MissedCall;

namespace Melralix
{
    public partial class MissedCallService : IMissedCallService
    {
        private Engine m_engine;
        /// <summary>
        /// Pending fetches keyed by task ID, shared between callers and queued work.
        /// </summary>
        private ConcurrentDictionary<string, FetchCountCompletion> m_fetchCountCompletionSources = new ConcurrentDictionary<string, FetchCountCompletion>();
        private NativeSignalHandle m_countRecievedSignal;

        public unsafe MissedCallService(Engine engine)
        {

            m_engine = engine;
            m_countRecievedSignal = new NativeSignalHandle(new NativeDelegateHandle.Delegate(this.fetchCountCompletion));

            // Connecting signals is posted rather than done inline, so it runs on the event queue
            // like the later fetch and reset work.
            m_engine.m_eventQueue.PostEvent(
                new Action(this.connectSignals));

        }

        //
        // IMissedCallService API
        //
        public virtual Task<int> FetchCount()
        {
            String resultID = Module1.NewTaskId();

            FetchCountCompletion fetchCountCompletion = Module1.CreatePendingTaskRequest(resultID, m_fetchCountCompletionSources, "Melralix::MissedCallService::FetchCount");
            m_engine.m_eventQueue.PostEvent(
                new Action<string>(this.fetchCountTask),
                resultID);


            return fetchCountCompletion.completionSource.Task;
        }

        public virtual void ResetCount()
        {

            m_engine.m_eventQueue.PostEvent(
                new Action(this.resetCountTask));


        }
    }
}
