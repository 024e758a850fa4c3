/*
 * Turns a configuration fetch into a Task. Each request id is paired with a completion source in a
 * concurrent dictionary, and the work runs on the engine's event queue. The constructor wraps
 * fetchConfigCompletion in a signal connection and queues connectSignals. FetchConfig registers
 * its source before posting fetchConfigTask. The std.NativeBuffer helper moves and releases an
 * eight-byte native record.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using global::Melralix.Models.Configuration;

namespace Melralix
{
	public partial class ConfigurationService : IConfigService
	{
		private Engine m_engine;
		private ConcurrentDictionary<string, ConfigCompletionSource> m_fetchConfigCompletionSources;
		private VaSignalConnection m_configReceivedSignal;

		public unsafe ConfigurationService(Engine engine)
		{
			this.m_engine = engine;
			this.m_fetchConfigCompletionSources = new ConcurrentDictionary<string, ConfigCompletionSource>();
			// Holding the connection in a field keeps the wrapped callback delegate reachable for
			// as long as the service is.
			VaSignalConnection configReceivedSignal = new VaSignalConnection(new VaCallbackHandle.Delegate(this.fetchConfigCompletion));
			this.m_configReceivedSignal = configReceivedSignal;
			object[] args = new object[0];
			var eventQueue = this.m_engine.m_eventQueue;
			eventQueue.PostEvent(new Action(this.connectSignals), args);
			GC.KeepAlive(this);
		}

		public virtual Task<IConfiguration> FetchConfig()
		{
			string taskId = Module1.NewTaskId();
			object[] args = new object[1]
			{
				taskId
			};
			var eventQueue = this.m_engine.m_eventQueue;
			// Registering before PostEvent means the source exists before fetchConfigTask can run.
			ConfigCompletionSource source = Module1.RegisterConfigurationSource(taskId, this.m_fetchConfigCompletionSources, "Melralix::ConfigurationService::FetchConfig");
			eventQueue.PostEvent(new Action<string>(this.fetchConfigTask), args);
			Task<IConfiguration> task = source.completionSource.Task;
			GC.KeepAlive(this);
			return task;
		}
	}
}

namespace std
{
	/// <summary>
	/// An eight-byte native record read as two ints. MoveFrom copies both ints to the destination,
	/// then zeroes the source. After a move, only the destination holds the offset-4 value that
	/// ReleaseBuffer passes to FreeBuffer. A null destination leaves the source untouched.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct NativeBuffer
	{
		[SpecialName]
		public static unsafe void MoveFrom(NativeBuffer* destination, NativeBuffer* source)
		{
			if (destination != null)
			{
				*(int*)destination = 0;
				*(int*)((byte*)destination + 4) = 0;
				*(int*)destination = *(int*)source;
				*(int*)((byte*)destination + 4) = *(int*)((byte*)source + 4);
				*(int*)source = 0;
				*(int*)((byte*)source + 4) = 0;
			}
		}

		/// <summary>
		/// Frees only a nonzero offset-4 value, so a zeroed, moved-from buffer releases nothing.
		/// </summary>
		[SpecialName]
		public static unsafe void ReleaseBuffer(NativeBuffer* buffer)
		{
			uint num = (uint)(*(int*)((byte*)buffer + 4));
			if (num != 0)
			{
				Module1.FreeBuffer(num);
			}
		}
	}
}
