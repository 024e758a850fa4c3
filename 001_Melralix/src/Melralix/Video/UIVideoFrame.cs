/*
 * Wraps one decoded frame that the native engine hands over as a shared pointer. The constructor
 * asks the engine for the frame's pixel buffer, size and colour space, and describes the buffer
 * with FrameInfo's planar layout. Dispose releases the engine's reference and frees the holder,
 * after which the FrameInfo pointers must not be used.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Melralix.Video
{
	public unsafe class UIVideoFrame : IDisposable
	{
		private FrameInfo _frame;

		private unsafe std_shared_ptr_UIVideoFrameBuffer* m_framePointer;

		private ColorSpace _colorSpace;

		/// <summary>
		/// Takes ownership of the shared pointer the engine allocated for this frame; Dispose
		/// releases it.
		/// </summary>
		public unsafe UIVideoFrame(std_shared_ptr_UIVideoFrameBuffer* framePointer)
		{
			m_framePointer = framePointer;
			int width;
			int height;
			int colorSpace;
			byte* buffer = PInvoke.GetMelralixVideoFrame(*(void**)framePointer, &width, &height, &colorSpace);
			_frame = new FrameInfo((IntPtr)buffer, width, height);
			_colorSpace = (ColorSpace)colorSpace;
		}

		public FrameInfo Frame
		{
			get
			{
				return _frame;
			}
		}

		/// <summary>
		/// Returns the same object as Frame.
		/// </summary>
		public FrameInfo data => _frame;

		public ColorSpace VideoColorSpace => _colorSpace;

		private unsafe void Cleanup()
		{
			std_shared_ptr_UIVideoFrameBuffer* framePointer = m_framePointer;
			if (framePointer != null)
			{
				// The second 32-bit word of the holder is read as its control block, and zero
				// means there is nothing to release. The 4-byte offset and 8-byte delete size fit
				// a two-pointer holder with 4-byte pointers.
				int controlBlock = *(int*)((byte*)framePointer + 4);
				if (controlBlock != 0)
				{
					PInvoke.ReleaseMelralixVideoFrame((uint)controlBlock);
				}
				PInvoke.delete(framePointer, 8u);
				m_framePointer = null;
			}
			GC.KeepAlive(this);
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

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
