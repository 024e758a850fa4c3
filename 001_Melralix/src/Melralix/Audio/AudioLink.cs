/*
 * Connects the native engine's audio path to managed code through static state. Initialize hands
 * native code a function pointer for each of five managed callbacks, and keeps every delegate
 * reachable through a GCHandle so that pointer stays valid. Native calls arriving through those
 * pointers are re-raised as static events for subscribers. Outbound calls (SendAudioPacket,
 * SetAudioPrivacy) reach native code only while Linked is true. TearDown reverses Initialize and
 * must follow it, since freeing a GCHandle that was never allocated throws
 * InvalidOperationException.
 */
using Melralix.Calling;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;

namespace Melralix.Audio
{
	public class AudioLink
	{
		/// <summary>
		/// Native code calls this with a raw pointer to one received packet; no length travels with
		/// it.
		/// </summary>
		public delegate void ReceiveAudioPacketDelegate(IntPtr packet);

		/// <summary>
		/// Shared parameterless signature for the start and stop notifications of recording and
		/// playback.
		/// </summary>
		public delegate void AudioStateChangeDelegate();

		/// <summary>
		/// Each handle keeps one delegate handed to native code reachable, so the collector cannot
		/// reclaim it while native code may still call through its function pointer.
		/// </summary>
		private static GCHandle StartRecordingAudioHandle;

		private static GCHandle StopRecordingAudioHandle;

		private static GCHandle StartPlaybackAudioHandle;

		private static GCHandle StopPlaybackAudioHandle;

		private static GCHandle ReceiveAudioPacketHandle;

		/// <summary>
		/// Backing fields for the static events below. They are written only under the accessor
		/// lock and read without it by the raise methods.
		/// </summary>
		private static ReceiveAudioPacketDelegate _receiveAudioPacketEvent;

		private static AudioStateChangeDelegate _stopAudioRecordingEvent;

		private static AudioStateChangeDelegate _startAudioRecordingEvent;

		private static AudioStateChangeDelegate _stopAudioPlaybackEvent;

		private static AudioStateChangeDelegate _startAudioPlaybackEvent;

		public static event ReceiveAudioPacketDelegate ReceiveAudioPacketEvent
		{
			// On a static accessor, Synchronized locks on the type, so concurrent subscribes and
			// unsubscribes cannot lose each other's Combine or Remove.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_receiveAudioPacketEvent = (ReceiveAudioPacketDelegate)Delegate.Combine(_receiveAudioPacketEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_receiveAudioPacketEvent = (ReceiveAudioPacketDelegate)Delegate.Remove(_receiveAudioPacketEvent, value);
			}
		}

		/// <summary>
		/// Copies the field to a local first, so a handler removed on another thread between the
		/// null check and the call cannot leave a null to invoke. Handlers run synchronously on the
		/// calling thread.
		/// </summary>
		protected static void raise_ReceiveAudioPacketEvent(IntPtr packet)
		{
			ReceiveAudioPacketDelegate receiveAudioPacketEvent = _receiveAudioPacketEvent;
			if (receiveAudioPacketEvent != null)
			{
				receiveAudioPacketEvent.Invoke(packet);
			}
		}

		public static event AudioStateChangeDelegate StopAudioRecordingEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_stopAudioRecordingEvent = (AudioStateChangeDelegate)Delegate.Combine(_stopAudioRecordingEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_stopAudioRecordingEvent = (AudioStateChangeDelegate)Delegate.Remove(_stopAudioRecordingEvent, value);
			}
		}

		protected static void raise_StopAudioRecordingEvent()
		{
			AudioStateChangeDelegate stopAudioRecordingEvent = _stopAudioRecordingEvent;
			if (stopAudioRecordingEvent != null)
			{
				stopAudioRecordingEvent();
			}
		}

		public static event AudioStateChangeDelegate StartAudioRecordingEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_startAudioRecordingEvent = (AudioStateChangeDelegate)Delegate.Combine(_startAudioRecordingEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_startAudioRecordingEvent = (AudioStateChangeDelegate)Delegate.Remove(_startAudioRecordingEvent, value);
			}
		}

		protected static void raise_StartAudioRecordingEvent()
		{
			AudioStateChangeDelegate startAudioRecordingEvent = _startAudioRecordingEvent;
			if (startAudioRecordingEvent != null)
			{
				startAudioRecordingEvent();
			}
		}

		public static event AudioStateChangeDelegate StopAudioPlaybackEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_stopAudioPlaybackEvent = (AudioStateChangeDelegate)Delegate.Combine(_stopAudioPlaybackEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_stopAudioPlaybackEvent = (AudioStateChangeDelegate)Delegate.Remove(_stopAudioPlaybackEvent, value);
			}
		}

		protected static void raise_StopAudioPlaybackEvent()
		{
			AudioStateChangeDelegate stopAudioPlaybackEvent = _stopAudioPlaybackEvent;
			if (stopAudioPlaybackEvent != null)
			{
				stopAudioPlaybackEvent();
			}
		}

		public static event AudioStateChangeDelegate StartAudioPlaybackEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_startAudioPlaybackEvent = (AudioStateChangeDelegate)Delegate.Combine(_startAudioPlaybackEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_startAudioPlaybackEvent = (AudioStateChangeDelegate)Delegate.Remove(_startAudioPlaybackEvent, value);
			}
		}

		protected static void raise_StartAudioPlaybackEvent()
		{
			AudioStateChangeDelegate startAudioPlaybackEvent = _startAudioPlaybackEvent;
			if (startAudioPlaybackEvent != null)
			{
				startAudioPlaybackEvent();
			}
		}

		/// <summary>
		/// For each callback, the delegate is created and held by its handle before its function
		/// pointer is passed, so native code never holds a pointer to an unreferenced delegate.
		/// Linked is set only after all five are registered.
		/// </summary>
		public unsafe static void Initialize()
		{
			AudioStateChangeDelegate startRecordingAudio = StartRecordingAudio;
			StartRecordingAudioHandle = GCHandle.Alloc(startRecordingAudio);
			PInvoke.AudioLink_SetStartRecordingAudioCallback(Marshal.GetFunctionPointerForDelegate(startRecordingAudio).ToPointer());
			AudioStateChangeDelegate stopRecordingAudio = StopRecordingAudio;
			StopRecordingAudioHandle = GCHandle.Alloc(stopRecordingAudio);
			PInvoke.AudioLink_SetStopRecordingAudioCallback(Marshal.GetFunctionPointerForDelegate(stopRecordingAudio).ToPointer());
			AudioStateChangeDelegate startPlaybackAudio = StartPlaybackAudio;
			StartPlaybackAudioHandle = GCHandle.Alloc(startPlaybackAudio);
			PInvoke.AudioLink_SetStartPlaybackAudioCallback(Marshal.GetFunctionPointerForDelegate(startPlaybackAudio).ToPointer());
			AudioStateChangeDelegate stopPlaybackAudio = StopPlaybackAudio;
			StopPlaybackAudioHandle = GCHandle.Alloc(stopPlaybackAudio);
			PInvoke.AudioLink_SetStopPlaybackAudioCallback(Marshal.GetFunctionPointerForDelegate(stopPlaybackAudio).ToPointer());
			ReceiveAudioPacketDelegate receiveAudioPacket = ReceiveAudioPacket;
			ReceiveAudioPacketHandle = GCHandle.Alloc(receiveAudioPacket);
			PInvoke.AudioLink_SetReceiveAudioPacketCallback(Marshal.GetFunctionPointerForDelegate(receiveAudioPacket).ToPointer());
			Linked = true;
		}

		/// <summary>
		/// Whether the engine's native media half took the callbacks; without it (the stand-in
		/// engine has no media) packets and privacy changes go nowhere.
		/// </summary>
		public static bool Linked { get; private set; }

		/// <summary>
		/// While not linked, the packet is dropped without error; the length is passed through
		/// unchecked.
		/// </summary>
		public static void SendAudioPacket(IntPtr packet, int length)
		{
			if (Linked)
				PInvoke.AudioLink_SendAudioPacket(packet, length);
		}

		/// <summary>
		/// Uses the same gate as SendAudioPacket: before Initialize or after TearDown, the setting
		/// is never sent.
		/// </summary>
		public static void SetAudioPrivacy([MarshalAs(UnmanagedType.U1)] bool privacyEnabled)
		{
			if (Linked)
				PInvoke.AudioLink_SetAudioPrivacy(privacyEnabled);
		}

		/// <summary>
		/// Linked is cleared first so outbound calls stop. Each native callback is then set to null
		/// before its handle is freed, so native code is never left with a pointer to a delegate
		/// that may be collected. Call this once per Initialize; a second call frees already-freed
		/// handles, which throws InvalidOperationException.
		/// </summary>
		public unsafe static void TearDown()
		{
			Linked = false;
			PInvoke.AudioLink_SetStartRecordingAudioCallback(null);
			StartRecordingAudioHandle.Free();
			PInvoke.AudioLink_SetStopRecordingAudioCallback(null);
			StopRecordingAudioHandle.Free();
			PInvoke.AudioLink_SetStartPlaybackAudioCallback(null);
			StartPlaybackAudioHandle.Free();
			PInvoke.AudioLink_SetStopPlaybackAudioCallback(null);
			StopPlaybackAudioHandle.Free();
			PInvoke.AudioLink_SetReceiveAudioPacketCallback(null);
			ReceiveAudioPacketHandle.Free();
		}

        /// <summary>
        /// Native entry point for packets, doing the same as raise_ReceiveAudioPacketEvent. Being
        /// public, managed code can also call it to deliver a packet to subscribers.
        /// </summary>
        public static void ReceiveAudioPacket(IntPtr packet)
        {
            ReceiveAudioPacketDelegate receiveAudioPacketEvent = _receiveAudioPacketEvent;
            if (receiveAudioPacketEvent != null)
            {
                receiveAudioPacketEvent(packet);
            }
        }

        /// <summary>
        /// The four private callbacks only forward to their raise methods, so native start and stop
        /// notifications reach subscribers with no state kept here.
        /// </summary>
        private static void StartRecordingAudio()
        {
            raise_StartAudioRecordingEvent();
        }

        private static void StopRecordingAudio()
        {
            raise_StopAudioRecordingEvent();
        }

        private static void StartPlaybackAudio()
        {
            raise_StartAudioPlaybackEvent();
        }

        private static void StopPlaybackAudio()
        {
            raise_StopAudioPlaybackEvent();
        }
    }
}
