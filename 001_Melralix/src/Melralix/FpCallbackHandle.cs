/*
 * Pins a managed delegate with a GCHandle and gets a native function pointer for it, so native
 * code can call back with a string value. Both Dispose paths free the handle.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Melralix
{
	internal unsafe class FpCallbackHandle : IDisposable
	{
		public unsafe delegate void Delegate(std.StringValue* value);

		public FpCallbackHandle(System.Delegate del)
		{
			this.m_gcHandle = GCHandle.Alloc(del);
			// The pointer stays valid only while the delegate is alive, which the pinned handle
			// ensures.
			this.m_managedPointer = Marshal.GetFunctionPointerForDelegate(del);
			GC.KeepAlive(this);
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (!disposing)
			{
				this.FreeHandle();
				return;
			}
			this.m_gcHandle.Free();
			GC.KeepAlive(this);
		}

		private void FreeHandle()
		{
			this.m_gcHandle.Free();
			GC.KeepAlive(this);
		}

		private GCHandle m_gcHandle;

		private IntPtr m_managedPointer = IntPtr.Zero;
	}
}
