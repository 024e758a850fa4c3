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

		private static bool IsRunning = false;

		private static int Width = 0;

		private static int Height = 0;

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

        [HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if (A_0)
			{
				Cleanup();
			}
			else
			{
				Cleanup();
			}
		}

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
