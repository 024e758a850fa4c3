/*
 * Connects the native engine's video path to managed code through static state. Initialize gives
 * native code a function pointer for each of seven managed callbacks, each delegate kept reachable
 * by a GCHandle. Through them, native code asks for a capture size, reports remote privacy, hands
 * over decoded frames, and sends capture size, encoder configuration, keyframe requests and
 * playback statistics, which are re-raised as static events. Outbound calls reach native code only
 * while Linked is true. Decoded frames are UIVideoFrame objects that own native memory and must be
 * disposed once shown.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Melralix.Settings;

namespace Melralix.Video
{
	/// <summary>
	/// Bridge class to access PInvoke calls related to video.
	/// </summary>
	public partial class VideoLink
	{
		/// <summary>
		/// Native code passes its limits, the data rate and the codec, plus three pointers through
		/// which the callback must write the chosen width, height and frame rate.
		/// </summary>
		public unsafe delegate void CalculateCaptureSizeDelegate(uint unMaxFS, uint unMaxMBps, int nCurrentDataRate, EstiVideoCodec eCodec, uint* punVideoSizeCols, uint* punVideoSizeRows, uint* punFrameRate);

		public delegate void RemoteVideoPrivacyDelegate([MarshalAs(UnmanagedType.U1)] bool privacyEnabled);

		/// <summary>
		/// Private because native code hands over a frame holder that DisplayFrame wraps at once in
		/// a UIVideoFrame.
		/// </summary>
		private unsafe delegate void DisplayFrameDelegate(std_shared_ptr_UIVideoFrameBuffer* framePointer);

		public delegate void CaptureSizeDelegate(int width, int height);

		/// <summary>
		/// Width, height and frame rate arrive here as plain values.
		/// </summary>
		public delegate void EncoderConfigurationDelegate(int nCurrentBitRate, uint punWidth, uint punHeight, uint punFrameRate, int eCodec, int eProfile, int nLevel);

		public delegate void KeyframeRequest();

		public delegate void PlaybackStatsDelegate(int width, int height, ulong decodedFrames, ulong discardedDisplayFrames, string decoderName);

		/// <summary>
		/// Each handle keeps one delegate handed to native code reachable, so its function pointer
		/// stays valid until TearDown frees it.
		/// </summary>
		private static GCHandle RemoteVideoPrivacyCallbackHandle;

		private static GCHandle DisplayFrameCallbackHandle;

		private static GCHandle CaptureSizeCallbackHandle;

		private static GCHandle CalculateCaptureSizeCallbackHandle;

		private static GCHandle EncoderConfigurationHandle;

		private static GCHandle KeyFrameRequestInputHandle;

		private static GCHandle PlaybackStatsHandle;

		/// <summary>
		/// Backing fields for the events; they are written under the accessor lock and read without
		/// it.
		/// </summary>
		private static RemoteVideoPrivacyDelegate _remoteVideoPrivacyEvent;

        private static Action<UIVideoFrame> _displayFrameEvent;

		private static CaptureSizeDelegate _captureSizeEvent;

		private static EncoderConfigurationDelegate _encoderConfigurationEvent;

		private static KeyframeRequest _keyframeRequestEvent;

		private static PlaybackStatsDelegate _playbackStatsEvent;

		/// <summary>
		/// Last privacy state reported by native code; false until a report arrives.
		/// </summary>
		private static bool _isRemoteVideoPrivacyEnabled;

		public static event RemoteVideoPrivacyDelegate RemoteVideoPrivacyEvent
		{
			// Synchronized on a static accessor locks on the type, so concurrent subscriptions
			// cannot lose one another's changes.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_remoteVideoPrivacyEvent = (RemoteVideoPrivacyDelegate)Delegate.Combine(_remoteVideoPrivacyEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_remoteVideoPrivacyEvent = (RemoteVideoPrivacyDelegate)Delegate.Remove(_remoteVideoPrivacyEvent, value);
			}
		}

		/// <summary>
		/// Copying to a local means a handler removed concurrently cannot leave a null to invoke.
		/// </summary>
		protected static void raise_RemoteVideoPrivacyEvent([MarshalAs(UnmanagedType.U1)] bool privacyEnabled)
		{
			RemoteVideoPrivacyDelegate remoteVideoPrivacyEvent = _remoteVideoPrivacyEvent;
			if (remoteVideoPrivacyEvent != null)
			{
				remoteVideoPrivacyEvent(privacyEnabled);
			}
		}

        public static event Action<UIVideoFrame> DisplayFrameEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _displayFrameEvent = (Action<UIVideoFrame>)Delegate.Combine(_displayFrameEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _displayFrameEvent = (Action<UIVideoFrame>)Delegate.Remove(_displayFrameEvent, value);
            }
        }

        /// <summary>
        /// Ownership of the frame passes to the subscribers, who must dispose it or pass it to
        /// ReturnFrame. Several subscribers share the one object, so only one should return it.
        /// With no subscriber, the frame is returned here at once and the engine's buffer is
        /// released.
        /// </summary>
        public static void raise_DisplayFrameEvent(UIVideoFrame value)
        {
            Action<UIVideoFrame> displayFrameEvent = _displayFrameEvent;
            if (displayFrameEvent != null)
            {
                displayFrameEvent(value);
            }
            else
            {
                ReturnFrame(value);
            }
        }

		public static event CaptureSizeDelegate CaptureSizeEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_captureSizeEvent = (CaptureSizeDelegate)Delegate.Combine(_captureSizeEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_captureSizeEvent = (CaptureSizeDelegate)Delegate.Remove(_captureSizeEvent, value);
			}
		}

		protected static void raise_CaptureSizeEvent(int width, int height)
		{
			CaptureSizeDelegate captureSizeEvent = _captureSizeEvent;
			if (captureSizeEvent != null)
			{
				captureSizeEvent(width, height);
			}
		}

		public static event EncoderConfigurationDelegate EncoderConfigurationEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_encoderConfigurationEvent = (EncoderConfigurationDelegate)Delegate.Combine(_encoderConfigurationEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_encoderConfigurationEvent = (EncoderConfigurationDelegate)Delegate.Remove(_encoderConfigurationEvent, value);
			}
		}

		protected static void raise_EncoderConfigurationEvent(int nCurrentBitRate, uint punWidth, uint punHeight, uint punFrameRate, int eCodec, int eProfile, int nLevel)
		{
			EncoderConfigurationDelegate encoderConfigurationEvent = _encoderConfigurationEvent;
			if (encoderConfigurationEvent != null)
			{
				encoderConfigurationEvent(nCurrentBitRate, punWidth, punHeight, punFrameRate, eCodec, eProfile, nLevel);
			}
		}

		public static event KeyframeRequest KeyframeRequestEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_keyframeRequestEvent = (KeyframeRequest)Delegate.Combine(_keyframeRequestEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_keyframeRequestEvent = (KeyframeRequest)Delegate.Remove(_keyframeRequestEvent, value);
			}
		}

		protected static void raise_KeyframeRequestEvent()
		{
			KeyframeRequest keyframeRequestEvent = _keyframeRequestEvent;
			if (keyframeRequestEvent != null)
			{
				keyframeRequestEvent();
			}
		}

		public static event PlaybackStatsDelegate PlaybackStatsEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_playbackStatsEvent = (PlaybackStatsDelegate)Delegate.Combine(_playbackStatsEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_playbackStatsEvent = (PlaybackStatsDelegate)Delegate.Remove(_playbackStatsEvent, value);
			}
		}

		protected static void raise_PlaybackStatsEvent(int width, int height, ulong decodedFrames, ulong discardedDisplayFrames, string decoderName)
		{
			PlaybackStatsDelegate playbackStatsEvent = _playbackStatsEvent;
			if (playbackStatsEvent != null)
			{
				playbackStatsEvent(width, height, decodedFrames, discardedDisplayFrames, decoderName);
			}
		}

		/// <summary>
		/// Follows the same order as AudioLink.Initialize: each delegate is held by its handle
		/// before its function pointer is passed, and Linked is set only after every callback is
		/// registered.
		/// </summary>
		public unsafe static void Initialize()
		{
			CalculateCaptureSizeDelegate calculateCaptureSize = CalculateCaptureSize;
			CalculateCaptureSizeCallbackHandle = GCHandle.Alloc(calculateCaptureSize);
			PInvoke.VideoLink_SetCalculateCaptureSizeCallback(Marshal.GetFunctionPointerForDelegate(calculateCaptureSize).ToPointer());
			RemoteVideoPrivacyDelegate remoteVideoPrivacy = RemoteVideoPrivacy;
			RemoteVideoPrivacyCallbackHandle = GCHandle.Alloc(remoteVideoPrivacy);
			PInvoke.VideoLink_SetRemoteVideoPrivacyCallback(Marshal.GetFunctionPointerForDelegate(remoteVideoPrivacy).ToPointer());
			DisplayFrameDelegate displayFrame = DisplayFrame;
			DisplayFrameCallbackHandle = GCHandle.Alloc(displayFrame);
			PInvoke.VideoLink_SetDisplayFrameCallback(Marshal.GetFunctionPointerForDelegate(displayFrame).ToPointer());
			CaptureSizeDelegate captureSize = CaptureSize;
			CaptureSizeCallbackHandle = GCHandle.Alloc(captureSize);
			PInvoke.VideoLink_SetCaptureSizeCallback(Marshal.GetFunctionPointerForDelegate(captureSize).ToPointer());
			EncoderConfigurationDelegate encoderConfiguration = EncoderConfiguration;
			EncoderConfigurationHandle = GCHandle.Alloc(encoderConfiguration);
			PInvoke.VideoLink_SetEncoderConfigurationCallback(Marshal.GetFunctionPointerForDelegate(encoderConfiguration).ToPointer());
			KeyframeRequest keyFrameRequestInput = KeyFrameRequestInput;
			KeyFrameRequestInputHandle = GCHandle.Alloc(keyFrameRequestInput);
			PInvoke.VideoLink_SetKeyFrameRequestCallback(Marshal.GetFunctionPointerForDelegate(keyFrameRequestInput).ToPointer());
			PlaybackStatsDelegate playbackStats = PlaybackStats;
			PlaybackStatsHandle = GCHandle.Alloc(playbackStats);
			PInvoke.VideoLink_SetPlaybackStatsCallback(Marshal.GetFunctionPointerForDelegate(playbackStats).ToPointer());
			Linked = true;
		}

		/// <summary>
		/// Whether the engine's native media half took the callbacks; without it (the stand-in
		/// engine has no media) nothing is recorded and frames go nowhere.
		/// </summary>
		public static bool Linked { get; private set; }

		/// <summary>
		/// Disposing releases the engine's reference to the frame; its FrameInfo pointers must not
		/// be read afterwards.
		/// </summary>
		public static void ReturnFrame(UIVideoFrame frame)
		{
			frame.Dispose();
		}

		/// <summary>
		/// Short-circuits so native code is not called before Initialize or after TearDown; in
		/// those cases the answer is false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsRecording()
		{
			return Linked && PInvoke.VideoLink_IsRecording();
		}

		/// <summary>
		/// Dropped silently while not linked; the colour space travels as its int value.
		/// </summary>
		public static void SendFrame(IntPtr frame, int width, int height, ColorSpace colorSpace)
		{
			if (Linked)
				PInvoke.VideoLink_SendFrame(frame, width, height, (int)colorSpace);
		}

		public static void SetVideoPrivacy([MarshalAs(UnmanagedType.U1)] bool privacyEnabled)
		{
			if (Linked)
				PInvoke.VideoLink_SetVideoPrivacy(privacyEnabled);
		}

		public static void CaptureCapabilitiesChanged()
		{
			if (Linked)
				PInvoke.VideoLink_CaptureCapabilitiesChanged();
		}

		/// <summary>
		/// Linked is cleared first, then native callbacks are set to null before their handles are
		/// freed, so native code never calls a delegate the collector may have reclaimed. A second
		/// call without a new Initialize frees already-freed handles and throws
		/// InvalidOperationException.
		/// </summary>
		public unsafe static void TearDown()
		{
			Linked = false;
			PInvoke.VideoLink_SetCalculateCaptureSizeCallback(null);
			PInvoke.VideoLink_SetRemoteVideoPrivacyCallback(null);
			PInvoke.VideoLink_SetDisplayFrameCallback(null);
			PInvoke.VideoLink_SetCaptureSizeCallback(null);
			PInvoke.VideoLink_SetPlaybackStatsCallback(null);
			RemoteVideoPrivacyCallbackHandle.Free();
			DisplayFrameCallbackHandle.Free();
			CaptureSizeCallbackHandle.Free();
			CalculateCaptureSizeCallbackHandle.Free();
			PlaybackStatsHandle.Free();
		}

		/// <summary>
		/// The setter raises RemoteVideoPrivacyEvent only on a change. For example, reports of
		/// true, true, false give two events, not three.
		/// </summary>
		public static bool IsRemoteVideoPrivacyEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return _isRemoteVideoPrivacyEnabled;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			private set
			{
				if (value != _isRemoteVideoPrivacyEnabled)
				{
					_isRemoteVideoPrivacyEnabled = value;
					RemoteVideoPrivacyDelegate remoteVideoPrivacyEvent = _remoteVideoPrivacyEvent;
					if (remoteVideoPrivacyEvent != null)
					{
						remoteVideoPrivacyEvent(value);
					}
				}
			}
		}

		/// <summary>
		/// Native entry point that forwards the values unchanged to EncoderConfigurationEvent
		/// subscribers.
		/// </summary>
		private static void EncoderConfiguration(int nCurrentBitRate, uint punWidth, uint punHeight, uint punFrameRate, int eCodec, int eProfile, int nLevel)
		{
			EncoderConfigurationDelegate encoderConfigurationEvent = _encoderConfigurationEvent;
			if (encoderConfigurationEvent != null)
			{
				encoderConfigurationEvent(nCurrentBitRate, punWidth, punHeight, punFrameRate, eCodec, eProfile, nLevel);
			}
		}

        /// <summary>
        /// The UIVideoFrame takes ownership of the holder, and raise_DisplayFrameEvent sees that it
        /// reaches either a subscriber or ReturnFrame.
        /// </summary>
        private unsafe static void DisplayFrame(std_shared_ptr_UIVideoFrameBuffer* framePointer)
        {
            raise_DisplayFrameEvent(new UIVideoFrame(framePointer));
        }

        /// <summary>
        /// Picks a band table by codec and the widescreen setting, read afresh on each call. It
        /// then walks the table in order, keeping the last band whose CanFlowUpTo accepts the
        /// frame-size limit, data rate and current capture device. With bands A, B, C where A and C
        /// pass, C is chosen. When none pass, the first band is used, so each table must hold at
        /// least one band.
        /// </summary>
        private unsafe static void CalculateCaptureSize(uint unMaxFS, uint unMaxMBps, int nCurrentDataRate, EstiVideoCodec eCodec, uint* punVideoSizeCols, uint* punVideoSizeRows, uint* punFrameRate)
        {
            bool wideScreen = LocalSettings.Settings.CaptureWidescreen;
            // EstiVideoCodec is compared with VideoCodec.H265 by numeric value through the int
            // cast; every other codec uses the H264 tables.
            CaptureSizeBand[] bands = ((VideoCodec)(int)eCodec == VideoCodec.H265)
                ? (wideScreen ? CaptureSizeBand.H265_16x9Bands : CaptureSizeBand.H265_4x3Bands)
                : (wideScreen ? CaptureSizeBand.H264_16x9Bands : CaptureSizeBand.H264_4x3Bands);
            CaptureSizeBand band = bands[0];
            foreach (CaptureSizeBand current in bands)
            {
                if (current.CanFlowUpTo(unMaxFS, nCurrentDataRate, Engine.CurrentCaptureDevice))
                {
                    band = current;
                }
            }
            *punVideoSizeCols = (uint)band.Width;
            *punVideoSizeRows = (uint)band.Height;
            *punFrameRate = (uint)band.FrameRate;
        }

        /// <summary>
        /// Goes through the property setter, so repeated reports of the same state raise no event.
        /// </summary>
        private static void RemoteVideoPrivacy([MarshalAs(UnmanagedType.U1)] bool privacyEnabled)
        {
            IsRemoteVideoPrivacyEnabled = privacyEnabled;
        }

        /// <summary>
        /// Forwards the native capture size to CaptureSizeEvent subscribers unchanged.
        /// </summary>
        private static void CaptureSize(int width, int height)
        {
            CaptureSizeDelegate captureSizeEvent = _captureSizeEvent;
            if (captureSizeEvent != null)
            {
                captureSizeEvent(width, height);
            }
        }

        /// <summary>
        /// Re-raises the native keyframe request through KeyframeRequestEvent.
        /// </summary>
        private static void KeyFrameRequestInput()
        {
            raise_KeyframeRequestEvent();
        }

        /// <summary>
        /// decoderName arrives as a managed string, and all values pass to PlaybackStatsEvent
        /// subscribers unchanged.
        /// </summary>
        private static void PlaybackStats(int width, int height, ulong decodedFrames, ulong discardedDisplayFrames, string decoderName)
        {
            PlaybackStatsDelegate playbackStatsEvent = _playbackStatsEvent;
            if (playbackStatsEvent != null)
            {
                playbackStatsEvent(width, height, decodedFrames, discardedDisplayFrames, decoderName);
            }
        }
	}
}
