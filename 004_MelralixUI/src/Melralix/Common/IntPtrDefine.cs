/*
 * Keeps one unmanaged buffer of Width*Height*4 bytes and reuses it while the requested size stays
 * the same; a new size frees the old block and allocates another, and the finalizer frees the last
 * one.
 */
using System;
using System.Runtime.InteropServices;

namespace Melralix.Common
{
    public class IntPtrDefine
    {
        private IntPtr LocalPointer = IntPtr.Zero;
        private int Width = 0;
        private int Height = 0;
        public IntPtr GetPointer(int Width, int Height)
        {
            if (LocalPointer == IntPtr.Zero || this.Width != Width || this.Height != Height)
            {
                if (LocalPointer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(LocalPointer);
                    LocalPointer = IntPtr.Zero;
                }

                this.Width = Width;
                this.Height = Height;
                // For example, 640x480 gives 1,228,800 bytes. A pointer returned earlier is
                // invalid once a different size has been requested.
                LocalPointer = Marshal.AllocHGlobal(Width * Height * 4);
            }
            return LocalPointer;
        }
        ~IntPtrDefine()
        {
            Marshal.FreeHGlobal(LocalPointer);
            LocalPointer = IntPtr.Zero;
        }

    }
}
