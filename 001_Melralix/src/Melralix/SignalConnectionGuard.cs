/*
 * Ties a native signal connection to a pinned delegate: disposing it deletes that connection, then
 * frees the delegate handle.
 */
namespace Melralix
{
   using HandleProcessCorruptedStateExceptions = System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute;
   using MarshalAs = System.Runtime.InteropServices.MarshalAsAttribute;
   using UnmanagedType = System.Runtime.InteropServices.UnmanagedType;

   internal unsafe partial class SignalConnectionGuard : DelegatePinner
   {
      private CstiSignalConnection* m_signalConnection;

      [HandleProcessCorruptedStateExceptions]
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
         if (disposing)
         {
            // The finally frees the handle even if deleting the connection throws, and this order
            // keeps the delegate alive until the subscription is gone.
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
