/*
 * Bridges managed code and the videophone engine backend. The constructor stores the backend both
 * per instance and in the static Backend, then tries to bring up the native audio and video links.
 * It starts the event queue and posts connectSignals onto it, so call signals are connected on
 * that queue rather than in the constructor. Each call signal then arrives in callEvent or
 * textReceivedEvent, which look up the Call and raise its events. Shutdown undoes this: signals,
 * audio subscription, media links, backend, then queue.
 */
using System;
using System.Collections.Generic;
using Melralix.Audio;
using Melralix.Calling;
using Melralix.Devices;
using Melralix.Models.Common;
using Melralix.Video;

namespace Melralix
{
	/// <summary>
	/// The managed face of the videophone engine: it owns the event queue that every engine request
	/// is posted through, and turns the engine's call signals into the events of <see cref="Call"/>.
	/// </summary>
	public class Engine : IEngine
	{
		internal IEventQueue m_eventQueue;
		internal IEngineBackend m_backend;
		/// <summary>
		/// Holds the guards for every call and text signal connected in connectSignals; Shutdown
		/// disposes each one and empties the list.
		/// </summary>
		private List<IDisposable> m_callSignals = new List<IDisposable>();

		/// <summary>
		/// Each constructor overwrites this, so static callers such as RemoteLogEventSend and
		/// SignalDisconnect use the backend of the most recently constructed Engine.
		/// </summary>
		internal static IEngineBackend Backend { get; private set; }

		public static event Action<IntPtr> AudioPlaybackPacket;

		public static Camera CurrentCaptureDevice { get; set; }

		public Engine(IEventQueue eventQueue, IEngineBackend backend)
		{
			m_eventQueue = eventQueue;
			m_backend = backend;
			Backend = backend;
			AudioLink.ReceiveAudioPacketEvent += OnReceiveAudioPacket;
			try
			{
				AudioLink.Initialize();
				VideoLink.Initialize();
			}
			catch (DllNotFoundException)
			{
				// Without the engine's native media half, calls run with no audio or video.
			}
			// The queue is started before connectSignals is posted so that the posted work can
			// run.
			m_eventQueue.Start();
			m_eventQueue.PostEvent(new Action(connectSignals));
		}

		public static void RemoteLogEventSend(string message)
		{
			// Before any Engine is constructed, Backend is null and the message is dropped.
			Backend?.RemoteLogEventSend(message);
		}

		public virtual void Shutdown()
		{
			// Disposing a guard disconnects through Backend, so this runs before the backend is
			// shut down below.
			foreach (IDisposable signal in m_callSignals)
			{
				signal.Dispose();
			}
			m_callSignals.Clear();
			AudioLink.ReceiveAudioPacketEvent -= OnReceiveAudioPacket;
			// The Linked checks skip teardown for links that never came up, for example when
			// Initialize threw DllNotFoundException.
			if (AudioLink.Linked)
				AudioLink.TearDown();
			if (VideoLink.Linked)
				VideoLink.TearDown();
			m_backend.Shutdown();
			m_eventQueue.Shutdown();
		}

		internal unsafe CstiSignalConnection* SignalConnect(EngineSignal signal, System.Delegate callback)
		{
			return m_backend.SignalConnect(signal, callback);
		}

		internal static unsafe void SignalDisconnect(void* connection)
		{
			if (connection != null)
			{
				Backend.SignalDisconnect((CstiSignalConnection*)connection);
			}
		}

		private static void OnReceiveAudioPacket(IntPtr packet)
		{
			AudioPlaybackPacket?.Invoke(packet);
		}

		private unsafe void connectSignals()
		{
			// All eight call signals share the single callEvent handler, which tells them apart by
			// data->Signal.
			EngineSignal[] callSignals = { EngineSignal.CallIncoming, EngineSignal.CallDialing, EngineSignal.CallEstablishing, EngineSignal.CallConferencing, EngineSignal.CallDisconnected, EngineSignal.CallLocalRingCount, EngineSignal.CallRemoteRingCount, EngineSignal.CallInterpreterInfoChanged };
			foreach (EngineSignal signal in callSignals)
			{
				SignalConnectionGuard connection = new SignalConnectionGuard(new DelegatePinner.Delegate(callEvent));
				connection.Connect(this, signal);
				m_callSignals.Add(connection);
			}
			TextMsgSignalConnection textReceived = new TextMsgSignalConnection(new TextMsgCallbackHandle.Delegate(textReceivedEvent));
			textReceived.Connect(this, EngineSignal.CallTextReceived);
			m_callSignals.Add(textReceived);
		}

		private unsafe void callEvent(std.PinnedCallbackData* data)
		{
			Call call = Call.GetCall(data->Call);
			// Incoming and Dialing set Connecting, Conferencing sets Connected and Disconnected
			// sets Disconnected; Establishing, both ring counts and interpreter changes leave
			// State as it was.
			switch (data->Signal)
			{
				case EngineSignal.CallIncoming:
					call.State = CallState.Connecting;
					call.eventIncoming();
					break;
				case EngineSignal.CallDialing:
					call.State = CallState.Connecting;
					call.eventOutgoing();
					break;
				case EngineSignal.CallEstablishing:
					call.eventEstablishing();
					break;
				case EngineSignal.CallConferencing:
					call.State = CallState.Connected;
					call.eventConferencing();
					break;
				case EngineSignal.CallDisconnected:
					call.State = CallState.Disconnected;
					call.eventDisconnected();
					break;
				case EngineSignal.CallLocalRingCount:
					// Value is read only for the two ring-count signals.
					call.OnLocalRingCountChanged(data->Value);
					break;
				case EngineSignal.CallRemoteRingCount:
					call.OnRemoteRingCountChanged(data->Value);
					break;
				case EngineSignal.CallInterpreterInfoChanged:
					call.eventInterpreterInfoChanged();
					break;
			}
		}

		private unsafe void textReceivedEvent(SstiTextMsg* message)
		{
			// The text arrives as a GCHandle whose target is read as a string.
			Call.GetCall(message->Call).RaiseSharedTextReceived((string)message->Text.Target);
		}
	}
}
