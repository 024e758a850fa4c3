using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace Melralix
{
	internal class NativeDelegateHandle : IDisposable
	{
		private GCHandle m_gcHandle;
		private IntPtr m_managedPointer = IntPtr.Zero;

		/// <summary>
		/// A signal callback handler delegate which is used for marshalling
		/// a signal from native code to a managed code event.
		/// </summary>
		/// <param name="pSignal">The signal.</param>
		unsafe public delegate void Delegate(std.MissedCallCountResult* pSignal);

		public NativeDelegateHandle(System.Delegate del)
		{
			m_gcHandle = GCHandle.Alloc(del);
			m_managedPointer = Marshal.GetFunctionPointerForDelegate(del);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			//
			// Clean up any managed resources
			//
			if (bDisposing)
			{
				//
				// Dispose managed resources.
				//
				m_gcHandle.Free();
			}
			else
			{
				//
				// If disposing equals false, the method has been called by the
				// runtime from inside the finalizer and you should not reference
				// other objects. Only unmanaged resources can be disposed.
				//
				m_gcHandle.Free();
			}
            return;
        }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
