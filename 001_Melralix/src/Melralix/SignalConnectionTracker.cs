/*
 * Wraps a marshaled callback delegate together with a native signal connection, and on disposal
 * tears down the connection before releasing the delegate's handle.
 */
namespace Melralix
{
   using HandleProcessCorruptedStateExceptions = System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute;
   using MarshalAs = System.Runtime.InteropServices.MarshalAsAttribute;
   using UnmanagedType = System.Runtime.InteropServices.UnmanagedType;

   internal unsafe partial class SignalConnectionTracker : DelegateMarshaler
   {
      private CstiSignalConnection* m_signalConnection;

      [HandleProcessCorruptedStateExceptions]
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
         if (disposing)
         {
            try
            {
               DeleteSignalConnection();
            }
            finally
            {
               base.Dispose(true);
            }
         }
         else
         {
            // The non-disposing path uses the same order: the connection is deleted first, and the
            // base handle is freed in finally so a failed delete still releases it.
            try
            {
               DeleteSignalConnection();
            }
            finally
            {
               base.Dispose(false);
            }
         }
      }
   }
}
