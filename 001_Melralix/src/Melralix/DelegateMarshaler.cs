/*
 * Holds a managed delegate alive for native callers and caches its unmanaged function pointer;
 * Dispose releases the GCHandle so the delegate can be collected again.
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

   internal class DelegateMarshaler : IDisposable
   {
      /// <summary>
      /// Callback signature that native code invokes, receiving a pointer to
      /// std.MarshaledCallbackData.
      /// </summary>
      public unsafe delegate void Delegate(std.MarshaledCallbackData* argument);

      private GCHandle m_gcHandle;
      private IntPtr m_managedPointer = IntPtr.Zero;

      // Constructor
      public DelegateMarshaler(System.Delegate del)
      {
         // Allocating the handle first means the delegate outlives every use of the pointer
         // obtained on the next line.
         m_gcHandle = GCHandle.Alloc(del);
         m_managedPointer = Marshal.GetFunctionPointerForDelegate(del);
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Either path frees the same handle, so a second Dispose call would throw
      /// InvalidOperationException from GCHandle.Free.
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
