/*
 * Pins a managed delegate so native code can call it through a cached function pointer: the
 * constructor takes a GCHandle and the pointer, and disposal frees the handle.
 */
namespace Melralix
{
   using GCHandle = System.Runtime.InteropServices.GCHandle;
   using HandleProcessCorruptedStateExceptions = System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute;
   using IDisposable = System.IDisposable;
   using Marshal = System.Runtime.InteropServices.Marshal;
   using GC = System.GC;
   using IntPtr = System.IntPtr;
   using MarshalAs = System.Runtime.InteropServices.MarshalAsAttribute;
   using UnmanagedType = System.Runtime.InteropServices.UnmanagedType;

   internal class DelegatePinner : IDisposable
   {
      public unsafe delegate void Delegate(std.PinnedCallbackData* argument);

      private GCHandle m_gcHandle;
      private IntPtr m_managedPointer = IntPtr.Zero;

      // Constructor
      public DelegatePinner(System.Delegate del)
      {
         // The handle keeps the delegate reachable, and the function pointer taken next stays
         // callable only while it does.
         m_gcHandle = GCHandle.Alloc(del);
         m_managedPointer = Marshal.GetFunctionPointerForDelegate(del);
         // Keeps this object reachable until construction completes.
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Both branches free the same handle, so Dispose must run only once, because freeing an
      /// unallocated GCHandle throws InvalidOperationException.
      /// </summary>
      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
         if (disposing)
         {
            m_gcHandle.Free();
            GC.KeepAlive(this);
         }
         else
         {
            ReleaseHandle();
         }
      }

      private void ReleaseHandle()
      {
         m_gcHandle.Free();
         GC.KeepAlive(this);
      }

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
         GC.KeepAlive(this);
      }
   }
}
