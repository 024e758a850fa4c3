/*
 * Manages one Media Foundation MJPEG decoder transform, shared by all instances through static
 * fields and set to turn MJPG frames of Width by Height into YUY2. StartDecoder creates the
 * transform on first use, sets both media types and sends a message through ProcessMessage.
 * StopDecoder sends a different message. SetupDecoderContext changes the size and restarts only
 * once the transform exists. Instances own only an output sample and buffer, which Dispose
 * releases.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Melralix.Devices
{
	public unsafe partial class MJPGDecoder : IDisposable
	{
		public byte* m_pOutBuffer = null;
		
		public uint m_nOutLength;

		private static MFInstance mediaFoundationInstance = null;
		
		private unsafe IMFSample* m_pOutputSample = null;

		private unsafe IMFMediaBuffer* m_pOutputBuffer = null;
		
		private unsafe static IMFTransform* JPGDecoder = null;

		/// <summary>
		/// True between a completed StartDecoder and the next StopDecoder.
		/// </summary>
		private static bool IsRunning = false;

		private static int Width = 0;

		private static int Height = 0;

		/// <summary>
		/// Before StartDecoder has created the transform, this does nothing, not even storing the
		/// size. Afterwards, an unchanged size is ignored and a new one restarts the decoder.
		/// </summary>
		public static void SetupDecoderContext(int width, int height)
		{
			if (JPGDecoder != null)
			{
				if ((Width != width) || (Height != height))
				{
					Width = width;
					Height = height;
					if (IsRunning)
					{
						StopDecoder();
					}
					StartDecoder();
				}
			}
		}

		public MJPGDecoder()
		{
		}				

		/// <summary>
		/// Creates the MJPG decoder transform once and sets it up for frames of Width by Height,
		/// decoding to YUY2.
		/// </summary>
		public static void StartDecoder()
		{
			if (mediaFoundationInstance == null)
			{
				mediaFoundationInstance = new MFInstance();
			}
			if (JPGDecoder == null)
			{
				Guid clsid = MediaFoundation.CLSID_CMJPEGDecoderMFT;
				Guid iid = MediaFoundation.IID_IMFTransform;
				IMFTransform* decoder = null;
				// A failed creation returns early, leaving the transform null and IsRunning false.
				if (Module1.CoCreateInstance((_GUID*)&clsid, null, 1u, (_GUID*)&iid, (void**)&decoder) < 0)
				{
					return;
				}
				JPGDecoder = decoder;
			}
			// Slots 15 and 16 of the transform's interface table take the input and output types;
			// each type is released right after being set.
			IMFMediaType* inputType = MediaFoundation.CreateVideoType(VideoFormat.VideoFormat_MJPG, Width, Height);
			((delegate* unmanaged[Stdcall]<void*, uint, void*, uint, int>)MediaFoundation.Slots(JPGDecoder)[15])(JPGDecoder, 0u, inputType, 0u);
			MediaFoundation.Release(inputType);
			IMFMediaType* outputType = MediaFoundation.CreateVideoType(VideoFormat.VideoFormat_YUY2, Width, Height);
			((delegate* unmanaged[Stdcall]<void*, uint, void*, uint, int>)MediaFoundation.Slots(JPGDecoder)[16])(JPGDecoder, 0u, outputType, 0u);
			MediaFoundation.Release(outputType);
			ProcessMessage(0x10000000u);
			IsRunning = true;
		}

		public static void StopDecoder()
		{
			if (JPGDecoder != null)
			{
				ProcessMessage(0x10000001u);
			}
			IsRunning = false;
		}

		/// <summary>
		/// Calls slot 23 of the transform's interface table; JPGDecoder must not be null here.
		/// </summary>
		private static void ProcessMessage(uint message)
		{
			((delegate* unmanaged[Stdcall]<void*, uint, nuint, int>)MediaFoundation.Slots(JPGDecoder)[23])(JPGDecoder, message, 0);
		}

		/// <summary>
		/// Releases only this instance's output objects; the shared transform is untouched.
		/// </summary>
		private void Cleanup()
		{
			MediaFoundation.Release(m_pOutputBuffer);
			m_pOutputBuffer = null;
			MediaFoundation.Release(m_pOutputSample);
			m_pOutputSample = null;
			m_pOutBuffer = null;
			m_nOutLength = 0;
		}

        [HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				Cleanup();
			}
			else
			{
				Cleanup();
			}
		}

		/// <summary>
		/// Only stops streaming; the transform and the MFInstance stay referenced.
		/// </summary>
		public static void Shutdown()
		{
			StopDecoder();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}

}
