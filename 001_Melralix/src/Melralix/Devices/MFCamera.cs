/*
 * Drives one capture device through a Media Foundation source reader. The constructor opens the
 * reader and lists the device's native modes. Start selects the chosen mode, asks the reader for
 * OutputFormat at the frame size and starts a background loop, which pulls samples, fills a shared
 * frame buffer and passes it on. Stop clears the running flag and waits for the loop, except when
 * called on the loop's own thread. Snapshot requests and stopping are flags that the loop thread
 * polls.
 */
using System;
using System.Threading;

namespace Melralix.Devices
{
	/// <summary>
	/// A Media Foundation video capture device. Its modes are read from the source reader's native
	/// media types; while started, a thread reads frames converted to OutputFormat at the encode
	/// size and hands them to ReceiveFrame, and the next one after TakePicture to ReceiveSnapshot.
	/// </summary>
	public unsafe class MFCamera : Camera
	{
		/// <summary>
		/// The activation object handed over by the camera list, kept as passed in.
		/// </summary>
		private IMFActivate* m_pActivate;

		private IMFMediaSource* m_pSource;

		private IMFSourceReader* m_pReader;

		private CameraController _controller;

		/// <summary>
		/// One buffer is reused for every frame, so ReceiveFrame gets the same object each time,
		/// refilled by the next frame.
		/// </summary>
		private CameraFrameBuffer _frameBuffer = new CameraFrameBuffer();

		private Thread _captureThread;

		/// <summary>
		/// Volatile because it is set on the caller's thread and polled by the capture thread.
		/// </summary>
		private volatile bool _running;

		private volatile bool _snapshotRequested;

		private int _frameWidth;

		private int _frameHeight;

		public MFCamera(IMFActivate* activate, string name, string deviceId)
		{
			m_pActivate = activate;
			Name = name;
			DeviceID = deviceId;
			Guid iid = MediaFoundation.IID_IMFMediaSource;
			IMFMediaSource* source = null;
			((delegate* unmanaged[Stdcall]<void*, Guid*, void**, int>)MediaFoundation.Slots(activate)[33])(activate, &iid, (void**)&source);
			m_pSource = source;
			IMFAttributes* attributes = null;
			Module1.MFCreateAttributes(&attributes, 1u);
			// Lets the reader convert and scale frames. Start relies on this to get OutputFormat
			// at the encode size.
			MediaFoundation.SetUINT32(attributes, MediaFoundation.MF_SOURCE_READER_ENABLE_ADVANCED_VIDEO_PROCESSING, 1u);
			IMFSourceReader* reader = null;
			Module1.MFCreateSourceReaderFromMediaSource(source, attributes, &reader);
			m_pReader = reader;
			MediaFoundation.Release(attributes);
			IMFMediaType* mediaType = null;
			// Walks the native types by index until the reader reports none at that index.
			for (uint i = 0; GetNativeMediaType(i, &mediaType) >= 0; i++)
			{
				ulong frameSize = MediaFoundation.GetUINT64(mediaType, MediaFoundation.MF_MT_FRAME_SIZE);
				ulong frameRate = MediaFoundation.GetUINT64(mediaType, MediaFoundation.MF_MT_FRAME_RATE);
				VideoFormat format = MediaFoundation.Format(MediaFoundation.GetGUID(mediaType, MediaFoundation.MF_MT_SUBTYPE));
				uint denominator = (uint)frameRate;
				// Frame size holds the width in the high 32 bits and the height in the low 32.
				// Frame rate holds numerator over denominator, truncated, so 30000/1001 gives 29.
				// A zero denominator is treated as 1.
				CameraAttributes attribute = new CameraAttributes((int)(frameSize >> 32), (int)(uint)frameSize, (int)((frameRate >> 32) / (denominator == 0 ? 1 : denominator)), format);
				// Kept so that Start can fetch this same native type again.
				attribute.MediaTypeIndex = i;
				Attributes.Add(attribute);
				MediaFoundation.Release(mediaType);
			}
			CurrentState = CameraStates.Stopped;
		}

		private int GetNativeMediaType(uint index, IMFMediaType** mediaType)
		{
			if (m_pReader == null)
			{
				// Without a reader there is no mode, and the constructor's loop ends at once.
				return -1;
			}
			return ((delegate* unmanaged[Stdcall]<void*, uint, uint, void**, int>)MediaFoundation.Slots(m_pReader)[5])(m_pReader, MediaFoundation.MF_SOURCE_READER_FIRST_VIDEO_STREAM, index, (void**)mediaType);
		}

		private int SetCurrentMediaType(IMFMediaType* mediaType)
		{
			return ((delegate* unmanaged[Stdcall]<void*, uint, uint*, void*, int>)MediaFoundation.Slots(m_pReader)[7])(m_pReader, MediaFoundation.MF_SOURCE_READER_FIRST_VIDEO_STREAM, null, mediaType);
		}

		public override void Start()
		{
			// Does nothing while already running, or before a mode has been chosen.
			if (_running || m_pReader == null || CurrentAttribute == null)
			{
				return;
			}
			IMFMediaType* nativeType = null;
			int hr = GetNativeMediaType(CurrentAttribute.MediaTypeIndex, &nativeType);
			if (hr >= 0)
			{
				hr = SetCurrentMediaType(nativeType);
				MediaFoundation.Release(nativeType);
			}
			// An encode size of zero or less falls back to the mode's own size.
			_frameWidth = EncodeWidth > 0 ? EncodeWidth : CurrentAttribute.Width;
			_frameHeight = EncodeHeight > 0 ? EncodeHeight : CurrentAttribute.Height;
			if (hr >= 0)
			{
				IMFMediaType* outputType = MediaFoundation.CreateVideoType(OutputFormat, _frameWidth, _frameHeight);
				hr = SetCurrentMediaType(outputType);
				MediaFoundation.Release(outputType);
			}
			// A failure in either media-type step leaves the camera marked in use, and no thread
			// is started.
			if (hr < 0)
			{
				CurrentState = CameraStates.InUse;
				return;
			}
			_running = true;
			_captureThread = new Thread(CaptureLoop);
			_captureThread.IsBackground = true;
			_captureThread.Start();
			CurrentState = CameraStates.Started;
		}

		public override void Stop()
		{
			_running = false;
			Thread captureThread = _captureThread;
			// Joining from the capture thread itself would wait forever, so in that case only the
			// flag is cleared.
			if (captureThread != null && captureThread != Thread.CurrentThread)
			{
				captureThread.Join();
			}
			_captureThread = null;
			CurrentState = CameraStates.Stopped;
		}

		private void CaptureLoop()
		{
			while (_running)
			{
				uint streamIndex, flags;
				long timestamp;
				IMFSample* sample = null;
				int hr = ((delegate* unmanaged[Stdcall]<void*, uint, uint, uint*, uint*, long*, void**, int>)MediaFoundation.Slots(m_pReader)[9])(m_pReader, MediaFoundation.MF_SOURCE_READER_FIRST_VIDEO_STREAM, 0u, &streamIndex, &flags, &timestamp, (void**)&sample);
				// A failed read ends the loop and marks the camera in use.
				if (hr < 0)
				{
					_running = false;
					CurrentState = CameraStates.InUse;
					return;
				}
				// A read can succeed without returning a sample; the loop simply tries again.
				if (sample == null)
				{
					continue;
				}
				IMFMediaBuffer* buffer = null;
				((delegate* unmanaged[Stdcall]<void*, void**, int>)MediaFoundation.Slots(sample)[41])(sample, (void**)&buffer);
				byte* data;
				uint maxLength, length;
				((delegate* unmanaged[Stdcall]<void*, byte**, uint*, uint*, int>)MediaFoundation.Slots(buffer)[3])(buffer, &data, &maxLength, &length);
				// These values are applied on every frame, so the buffer follows the current
				// source rectangle, mode and output settings.
				_frameBuffer.SetEncodedValues(SourceRectangle, CurrentAttribute, OutputFormat, _frameWidth, _frameHeight);
				_frameBuffer.SetData(data, length);
				CameraFrameBuffer snapshot = null;
				if (_snapshotRequested)
				{
					_snapshotRequested = false;
					// A separate buffer is filled from the same bytes before the native buffer is
					// let go.
					snapshot = new CameraFrameBuffer();
					snapshot.SetEncodedValues(SourceRectangle, CurrentAttribute, OutputFormat, _frameWidth, _frameHeight);
					snapshot.SetData(data, length);
				}
				((delegate* unmanaged[Stdcall]<void*, int>)MediaFoundation.Slots(buffer)[4])(buffer);
				MediaFoundation.Release(buffer);
				MediaFoundation.Release(sample);
				// The delegates are copied to locals so a concurrent change cannot null them
				// between the check and the call.
				Action<CameraFrameBuffer> receiveFrame = ReceiveFrame;
				if (receiveFrame != null)
				{
					receiveFrame(_frameBuffer);
				}
				Action<CameraFrameBuffer> receiveSnapshot = ReceiveSnapshot;
				if (snapshot != null && receiveSnapshot != null)
				{
					receiveSnapshot(snapshot);
				}
			}
		}

		public override void TakePicture()
		{
			// Served by the next frame the loop reads. While the camera is stopped, nothing
			// happens.
			_snapshotRequested = true;
		}

		/// <summary>
		/// Shows the driver's property pages for this camera, modal to the given window.
		/// </summary>
		public override void ShowPropertiesWindow(IntPtr handle)
		{
			void* pages = null;
			if (m_pSource == null || MediaFoundation.QueryInterface(m_pSource, MediaFoundation.IID_ISpecifyPropertyPages, &pages) < 0)
			{
				return;
			}
			// Room for the page count and the page-ID pointer: 16 bytes on 64-bit (count, padding,
			// pointer) and 8 bytes on 32-bit.
			uint* caUuid = stackalloc uint[IntPtr.Size == 8 ? 4 : 2];
			((delegate* unmanaged[Stdcall]<void*, void*, int>)MediaFoundation.Slots(pages)[3])(pages, caUuid);
			uint pageCount = caUuid[0];
			// The pointer sits after the count, at an offset of one pointer width.
			_GUID* pageIds = *(_GUID**)((byte*)caUuid + IntPtr.Size);
			IUnknown* source = (IUnknown*)m_pSource;
			fixed (char* caption = Name)
			{
				Module1.OleCreatePropertyFrame((HWND__*)handle.ToPointer(), 0u, 0u, caption, 1u, &source, pageCount, pageIds, 0u, 0u, null);
			}
			// The page-ID array returned by the call is freed here.
			Module1.CoTaskMemFree(pageIds);
			MediaFoundation.Release(pages);
		}

		public override CameraController GetCameraController()
		{
			// Created once and cached. An interface the source lacks stays null and is passed on
			// as null.
			if (_controller == null)
			{
				IAMCameraControl* cameraControl = null;
				IAMVideoProcAmp* videoProcAmp = null;
				if (m_pSource != null)
				{
					MediaFoundation.QueryInterface(m_pSource, MediaFoundation.IID_IAMCameraControl, (void**)&cameraControl);
					MediaFoundation.QueryInterface(m_pSource, MediaFoundation.IID_IAMVideoProcAmp, (void**)&videoProcAmp);
				}
				_controller = new CameraController(cameraControl, videoProcAmp);
			}
			return _controller;
		}
	}
}
