/*
 * Holds one 32-bit handle that Release passes to SysFreeString in oleaut32. MoveFrom copies that
 * handle into a target and zeroes the source.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace ATL {
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size=4)]
    internal struct ComBstr {
        [DllImport("oleaut32.dll")]
        private static extern void SysFreeString(IntPtr bstrString);

        [SpecialName]
        unsafe public static void MoveFrom(ComBstr* target, ComBstr* source) 
        {
               // With a null target nothing is copied and the source keeps its handle.
               if (target != null)
                  {
                  *((int*)target) = *((int*)source);
                  *((int*)source) = 0;
                  }
        }

       
        [SpecialName]
        unsafe public static void Release(ComBstr* _this) 
        {
            SysFreeString((IntPtr)(*((int*)_this)));
        }
    }
}
