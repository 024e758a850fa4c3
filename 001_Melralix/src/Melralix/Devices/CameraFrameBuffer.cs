/*
 * Holds one captured frame in an unmanaged buffer it owns, together with the values an encoder
 * needs: encode size, source rectangle, camera mode and output format. SetData copies a frame in,
 * reusing the buffer unless the new frame is larger, and GetBuffer and GetLength expose the copy.
 * Dispose frees the buffers and disposes the MJPGDecoder created for this instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Melralix.Devices
{
	public unsafe class CameraFrameBuffer : IDisposable
	{
		private int _encodeWidth;

		private int _encodeHeight;

		private VideoFormat _outputFormat;

		public VideoRectangle SourceRectangle;

		public CameraAttributes Attributes;

		private MJPGDecoder JPEGDecoder = null;

		private static int* inputColorSpace;

		private static void* m_pColorSpaceConverter;
		
		private byte* m_pOutData = null;
		
		/// <summary>
		/// Valid byte count of the current frame. m_nMaxLength is the allocated capacity, which is
		/// never smaller once SetData has run.
		/// </summary>
		private uint m_nOutLength = 0;

		private byte* m_pInputData = null;
		
		private uint m_nInputLength = 0;

		private uint m_nMaxLength = 0;

		//
		// Constructors
		//
		public CameraFrameBuffer()
		{
			m_pOutData = (byte*) 0;
			m_nOutLength = 0;
			m_pInputData = (byte*) 0;
			m_nInputLength = 0;
			m_nMaxLength = 0;
			JPEGDecoder = new MJPGDecoder();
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

		//
		// Utility methods
		//
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Lengths are reset to zero, so a later SetData would allocate afresh.
		/// </summary>
		private unsafe void Cleanup()
		{
			byte* pOutData = m_pOutData;
			if (pOutData != null)
			{
				Marshal.FreeHGlobal((IntPtr) pOutData);
				m_pOutData = (byte*) 0;
			}
			byte* pInputData = m_pInputData;
			if (pInputData != null)
			{
				Marshal.FreeHGlobal((IntPtr) pInputData);
				m_pInputData = (byte*) 0;
			}
			m_nInputLength = 0;
			m_nOutLength = 0;
			m_nMaxLength = 0;
			MJPGDecoder jPEGDecoder = JPEGDecoder;
			if (jPEGDecoder != null)
			{
				jPEGDecoder.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The pointer stays valid until a larger SetData reallocates the buffer or Dispose frees
		/// it. It is zero before any data arrives.
		/// </summary>
		public unsafe IntPtr GetBuffer()
		{
			IntPtr result = new IntPtr((void*) m_pOutData);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Copies one frame into the output buffer, growing it when the frame is larger.
		/// </summary>
		internal void SetData(byte* data, uint length)
		{
			// A larger frame frees the old buffer before allocating, so its earlier contents are
			// lost. For example, with capacity 1000, a 1500-byte frame gives a new 1500-byte
			// buffer; a following 800-byte frame reuses it, leaving length 800 and capacity 1500.
			if (length > m_nMaxLength)
			{
				if (m_pOutData != null)
				{
					Marshal.FreeHGlobal((IntPtr) m_pOutData);
				}
				m_pOutData = (byte*) Marshal.AllocHGlobal((int) length);
				m_nMaxLength = length;
			}
			// Capacity is passed as the destination size, so the copy throws rather than writing
			// past the buffer if length ever exceeded it.
			Buffer.MemoryCopy(data, m_pOutData, m_nMaxLength, length);
			m_nOutLength = length;
		}

		public int GetLength()
		{
			return (int) m_nOutLength;
		}

		/// <summary>
		/// Only stores the values; the result is always 0.
		/// </summary>
		public int SetEncodedValues(VideoRectangle Source, CameraAttributes Attributes, VideoFormat OutputFormat, int Width, int Height)
		{
			_encodeWidth = Width;
			_encodeHeight = Height;
			SourceRectangle = Source;
			this.Attributes = Attributes;
			_outputFormat = OutputFormat;
			return 0;
		}

		public int EncodeWidth
		{
			get
			{
				return _encodeWidth;
			}
			set
			{
				_encodeWidth = value;
			}
		}

		public int EncodeHeight
		{
			get
			{
				return _encodeHeight;
			}
			set
			{
				_encodeHeight = value;
			}
		}

		public VideoFormat OutputFormat
		{
			get
			{
				return _outputFormat;
			}
			set
			{
				_outputFormat = value;
			}
		}
	}

}
