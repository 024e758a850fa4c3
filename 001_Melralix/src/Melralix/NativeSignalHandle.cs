using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;


namespace Melralix
{
    internal partial class NativeSignalHandle : NativeDelegateHandle
    {
        unsafe public NativeSignalHandle(Delegate del)
            : base(del)
        {
            m_delegate = del;
        }

        private unsafe CstiSignalConnection* m_signalConnection;

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            //
            // Clean up any managed resources
            //
            if (bDisposing)
            {
                try
                {
                    Disconnect();
                }
                finally
                {
                    //
                    // Call the usual base-class cleanup.
                    //
                    base.Dispose(true);
                }
            }
            else
            {
                //
                // If disposing equals false, the method has been called by the
                // runtime from inside the finalizer and you should not reference
                // other objects. Only unmanaged resources can be disposed.
                //
                try
                {
                    Disconnect();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
