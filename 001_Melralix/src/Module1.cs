/*
 * Collects the native surface behind the managed videophone layer: static values held at fixed
 * addresses so native code can keep pointers to them, and extern declarations for Media Foundation
 * capture, FFmpeg scaling, Direct3D, COM, Win32 synchronization, C runtime helpers and native
 * stream objects. No bodies run here. Each call crosses straight into native code, so the caller
 * owns every argument's validity and every object's lifetime. The libraries set the order of
 * calls: COM must be initialized on a thread before COM or Media Foundation objects are created
 * there, and MFStartup must come before Media Foundation calls and be balanced by MFShutdown. The
 * capture entry points chain from device enumeration to a source reader and buffers. The scaling
 * entry points chain from a cached scaler context through buffer sizing and plane layout into
 * sws_scale.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using ATL;
using b;
using vpe;
using vpe.rue;

internal partial class Module1 {
    /// <summary>
    /// FixedAddressValueType gives each of these static value-type fields one address that the
    /// garbage collector never moves, so a native pointer taken to the field stays valid for the
    /// life of the application domain. Without the attribute the address could change, and native
    /// code holding the old pointer would touch stale memory.
    /// </summary>
    [FixedAddressValueType]
    internal  static  Progress  ReadProgress;
    /// <summary>
    /// ReadCount and WriteCount are 32-bit signed, so under default unchecked arithmetic a count
    /// that passes 2147483647 wraps to -2147483648.
    /// </summary>
    [FixedAddressValueType]
    internal  static  int  ReadCount;
    [FixedAddressValueType]
    internal  static  Progress  WriteProgress;
    [FixedAddressValueType]
    internal  static  int  WriteCount;
    [FixedAddressValueType]
    internal  static  Progress  SeekProgress;
    /// <summary>
    /// IsReady is stored as a one-byte CLR bool, so native code reading it through a fixed pointer
    /// must read a single byte, where 0 is false and 1 is true, not a four-byte BOOL.
    /// </summary>
    [FixedAddressValueType]
    internal  static  bool  IsReady;
    [FixedAddressValueType]
    internal  static  Progress  FlushProgress;
    /// <summary>
    /// Typed as a pointer to unmanaged parameterless function pointers. Together with
    /// __onexitbegin_app_domain it marks the two ends of a run of such entries, so the entry count
    /// is the pointer difference: begin at slot 0 and end at slot 3 spans three entries.
    /// </summary>
    [FixedAddressValueType]
    internal  static unsafe delegate*<void>*  __onexitend_app_domain;
    [FixedAddressValueType]
    internal  static unsafe void*  StateHandle;
    [FixedAddressValueType]
    internal  static  int  StateCount;
    /// <summary>
    /// Being a uint, this size cannot go negative, and subtracting past zero wraps it to
    /// 4294967295.
    /// </summary>
    [FixedAddressValueType]
    internal  static  uint  __exit_list_size_app_domain;
    [FixedAddressValueType]
    internal  static unsafe delegate*<void>*  __onexitbegin_app_domain;
    /// <summary>
    /// Media Foundation device enumeration. The attribute store must name the source type to
    /// enumerate. On success the function returns S_OK, allocates an array of activation objects
    /// and writes its count through pcSourceActivate. The caller must Release every IMFActivate and
    /// then free the array with CoTaskMemFree. A count of zero is a valid success with nothing to
    /// release. Failures come back as a negative HRESULT, not an exception.
    /// </summary>
    [DllImport("mf.dll", EntryPoint = "MFEnumDeviceSources")]
    public static extern unsafe int EnumDeviceSources (IMFAttributes* pAttributes, IMFActivate*** pppSourceActivate, uint* pcSourceActivate);
    /// <summary>
    /// DecodePointer reverses EncodePointer using the same per-process value, so only pointers
    /// encoded in this process decode correctly. The reliability contract allows it inside
    /// constrained execution regions, and SuppressUnmanagedCodeSecurity skips the per-call stack
    /// walk for unmanaged code permission.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static unsafe extern void* DecodePointer (void* _Ptr);
    /// <summary>
    /// EncodePointer scrambles a pointer with a per-process value so the stored form cannot be
    /// called directly. Any pointer kept encoded must pass through DecodePointer before use.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public static unsafe extern void* EncodePointer (void* _Ptr);
    /// <summary>
    /// With ThisCall the first parameter travels as the native this pointer. So p0 here, and in
    /// every ThisCall import below, is the object the native method runs on and must point to a
    /// live instance of the expected type. SetLastError makes the marshaller save the thread's last
    /// Win32 error after the call, readable through Marshal.GetLastWin32Error.
    /// </summary>
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe _Cvtvec*  CreateCvtFacet(std._Locinfo*  p0, _Cvtvec*  p1);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe ushort*  GetCtypeTable(std._Locinfo*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe ushort*  GetCollateTable(std._Locinfo*  p0);
    /// <summary>
    /// Reports an invalid parameter and never returns, so nothing placed after a call to it runs.
    /// </summary>
    [DllImport("ucrtbase.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void _invalid_parameter_noinfo_noreturn();
    /// <summary>
    /// Converts UTF-16 text to a multibyte code page. Passing -1 as the source length treats the
    /// input as null-terminated and counts the terminator. Passing 0 as the output size returns the
    /// bytes needed without writing anything. For example, a null-terminated ABC converted to UTF-8
    /// with length -1 needs 4 bytes. A return of 0 means failure, with the reason in the saved last
    /// error.
    /// </summary>
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  WideCharToMultiByte(uint  p0, uint  p1, char*  p2, int  p3, sbyte*  p4, int  p5, sbyte*  p6, int*  p7);
    /// <summary>
    /// Raises a C++ exception through structured exception handling. p0 is the thrown object and p1
    /// describes its type for catch matching. The call does not return normally.
    /// </summary>
    [DllImport("vcruntime140.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void _CxxThrowException(void*  p0, _s__ThrowInfo*  p1);
    /// <summary>
    /// These externs carry no calling convention of their own and bind through the same library
    /// lookup as the others. PreserveSig passes the native return value back unchanged
    /// instead of turning failure codes into exceptions.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void*  AllocateException(uint  p0);
    [DllImport("msvcp140.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void __ExceptionPtrDestroy(void*  p0);
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  delete(void*  p0, uint  p1);
    [DllImport("vcruntime140.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void __std_exception_copy(__std_exception_data*  p0, __std_exception_data*  p1);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ReportFatalError(sbyte*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  ResetErrorState();
    [DllImport("msvcp140.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void __ExceptionPtrCopy(void*  p0, void*  p1);
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void*  AllocateMemory(uint  p0);
    /// <summary>
    /// Copies p2 bytes from p1 to p0 even when the two ranges overlap, and returns p0. The count is
    /// a uint, so one call cannot describe a range of 4 GB or more.
    /// </summary>
    [DllImport("ucrtbase.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void*  memmove(void*  p0, void*  p1, uint  p2);
    /// <summary>
    /// Allocates p0 elements of p1 bytes each, all zeroed, and returns null when memory is short or
    /// the product overflows. For example, 4 elements of 16 bytes give 64 zeroed bytes. The block
    /// is released with free.
    /// </summary>
    [DllImport("ucrtbase.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void*  calloc(uint  p0, uint  p1);
    /// <summary>
    /// Converts one multibyte sequence to a wide character and carries partial-sequence state in p3
    /// between calls. The same state object must be reused across the pieces of one string and
    /// reset before starting another.
    /// </summary>
    [DllImport("msvcp140.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  _Mbrtowc(char*  p0, sbyte*  p1, uint  p2, _Mbstatet*  p3, _Cvtvec*  p4);
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void ReleaseMemory(void* p0, uint p1);
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ReleaseMemory(void*  p0);
    [DllImport("vcruntime140.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  ClearPendingException();
    [DllImport("vcruntime140.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern int  __CxxQueryExceptionSize();
    [DllImport("vcruntime140.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  __CxxDetectRethrow(void*  p0);
    [DllImport("vcruntime140.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void*  p0, int  p1);
    [DllImport("vcruntime140.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  __CxxExceptionFilter(void*  p0, void*  p1, int  p2, void*  p3);
    [DllImport("vcruntime140.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  __CxxRegisterExceptionObject(void*  p0, void*  p1);
    /// <summary>
    /// Implements dynamic_cast. p0 is the object, p1 the offset to its vtable pointer, p2 and p3
    /// the source and target type descriptors, and p4 selects reference semantics. With p4 zero a
    /// failed cast returns null; with p4 nonzero it throws bad_cast instead.
    /// </summary>
    [DllImport("vcruntime140.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void*  __RTDynamicCast(void*  p0, int  p1, void*  p2, void*  p3, int  p4);
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe IstiAudioOutput*  GetAudioOutput();
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe IstiAudioInput*  GetAudioInput();
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe IstiVideoOutput*  GetVideoOutput();
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe IstiVideoInput*  GetVideoInput();
    /// <summary>
    /// Initializes COM on the calling thread. p0 is reserved and must be null, and p1 selects the
    /// threading model. It returns S_OK on first initialization, S_FALSE if the thread already uses
    /// the same model, and RPC_E_CHANGED_MODE if it uses a different one. Every successful call,
    /// S_FALSE included, needs one CoUninitialize on the same thread.
    /// </summary>
    [DllImport("ole32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  CoInitializeEx(void*  p0, uint p1);
    /// <summary>
    /// Returns p0 unchanged when source size and format, destination size and format, flags and
    /// filters all match it. Otherwise it frees p0 and builds a new context, so the caller must
    /// replace its stored pointer with the return value. A null return means creation failed after
    /// the old context was already freed.
    /// </summary>
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe SwsContext*  sws_getCachedContext(SwsContext*  p0, int  p1, int  p2, AVPixelFormat  p3, int  p4, int  p5, AVPixelFormat  p6, int  p7, SwsFilter*  p8, SwsFilter*  p9, double*  p10);
    /// <summary>
    /// Returns the bytes one image needs for format p0, width p1, height p2 and line alignment p3,
    /// or a negative error code. For YUV420P at 640 by 480 with alignment 1, luma takes 307200
    /// bytes and each 320 by 240 chroma plane takes 76800, for 460800 in total.
    /// </summary>
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern int  av_image_get_buffer_size(AVPixelFormat  p0, int  p1, int  p2, int  p3);
    /// <summary>
    /// Points the four plane pointers in p0 and the stride entries in p1 into the single buffer p2
    /// without copying, and returns the total size or a negative error. In the 640 by 480 YUV420P
    /// example, the planes start at offsets 0, 307200 and 384000 with strides 640, 320 and 320. p2
    /// must be at least as large as av_image_get_buffer_size reports for the same arguments.
    /// </summary>
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  av_image_fill_arrays(byte**  p0, int*  p1, byte*  p2, AVPixelFormat  p3, int  p4, int  p5, int  p6);
    /// <summary>
    /// Sets the source and destination colour matrices p1 and p3 and their ranges p2 and p4, where
    /// 0 is limited and 1 is full. It also sets brightness, contrast and saturation in 16.16 fixed
    /// point; 0, 65536 and 65536 leave the picture unchanged. It returns -1 when the context cannot
    /// apply the adjustment.
    /// </summary>
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  sws_setColorspaceDetails(SwsContext*  p0, int*  p1, int  p2, int*  p3, int  p4, int  p5, int  p6, int  p7);
    /// <summary>
    /// Scales p4 source rows, starting at row p3 of planes p1 with strides p2, into p5 with strides
    /// p6, and returns the number of output rows written. Slices must arrive in consecutive order.
    /// A whole frame is passed as p3 equal to 0 and p4 equal to the source height.
    /// </summary>
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  sws_scale(SwsContext*  p0, byte**  p1, int*  p2, int  p3, int  p4, byte**  p5, int*  p6);
    /// <summary>
    /// Returns nonzero on success and zero on failure. A handle must be closed exactly once,
    /// because after closing its value may be reused for another object.
    /// </summary>
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  CloseHandle(void*  p0);
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  ReleaseMutex(void*  p0);
    /// <summary>
    /// Waits on the handle for p1 milliseconds, where 0xFFFFFFFF means no limit. It returns 0 when
    /// signalled and 0x102 on timeout. It returns 0x80 when a mutex's previous owner ended without
    /// releasing it, and the caller still gains ownership in that case. It returns 0xFFFFFFFF on
    /// failure.
    /// </summary>
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe uint  WaitForSingleObject(void*  p0, uint  p1);
    /// <summary>
    /// When p2 names a mutex that already exists, that mutex is opened, p1 is ignored and the saved
    /// last error is ERROR_ALREADY_EXISTS. Ownership is recursive: a thread that waits twice must
    /// release twice, and only the owning thread may release it.
    /// </summary>
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void*  CreateMutexA(_SECURITY_ATTRIBUTES*  p0, int  p1, sbyte*  p2);
    /// <summary>
    /// Returns null when p0 does not match the SDK version the runtime expects, so the result must
    /// be checked before use.
    /// </summary>
    [DllImport("d3d9.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe IDirect3D9*  Direct3DCreate9(uint  p0);
    /// <summary>
    /// Writes a formatted system or message-table string into p4 and returns the characters written
    /// without the terminator, or 0 on failure. With the allocate-buffer flag, p4 instead receives
    /// a system-allocated buffer that the caller frees with LocalFree.
    /// </summary>
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe uint  FormatMessageA(uint  p0, void*  p1, uint  p2, uint  p3, sbyte*  p4, uint  p5, sbyte**  p6);
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  FreeLibrary(HINSTANCE__*  p0);
    /// <summary>
    /// Loads a module and raises its reference count. Each successful load needs one FreeLibrary,
    /// and the module unloads only when the count returns to zero. A null result is failure.
    /// </summary>
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe HINSTANCE__*  LoadLibraryExA(sbyte*  p0, void*  p1, uint  p2);
    /// <summary>
    /// Creates an object of class p0 and returns interface p3 through p4 already AddRef'd, so the
    /// caller owns one reference and must Release it. COM must be initialized on the calling thread
    /// first, or the call fails with CO_E_NOTINITIALIZED.
    /// </summary>
    [DllImport("ole32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  CoCreateInstance(_GUID*  p0, IUnknown*  p1, uint  p2, _GUID*  p3, void**  p4);
    [DllImport("mfplat.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  MFCreateSample(IMFSample**  p0);
    /// <summary>
    /// The new buffer can hold p0 bytes, but its current length starts at zero. After writing data
    /// the caller must set the current length, or consumers see an empty buffer.
    /// </summary>
    [DllImport("mfplat.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  MFCreateMemoryBuffer(uint  p0, IMFMediaBuffer**  p1);
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  DeleteCriticalSection(_RTL_CRITICAL_SECTION*  p0);
    /// <summary>
    /// p1 is only an initial capacity hint; the attribute store grows as entries are added.
    /// </summary>
    [DllImport("mfplat.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  MFCreateAttributes(IMFAttributes**  p0, uint  p1);
    /// <summary>
    /// Shows a modal property frame for p4 objects with p6 pages and blocks until the user closes
    /// it, so the calling thread must be able to pump window messages.
    /// </summary>
    [DllImport("oleaut32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  OleCreatePropertyFrame(HWND__*  p0, uint  p1, uint  p2, char*  p3, uint  p4, IUnknown**  p5, uint  p6, _GUID*  p7, uint  p8, uint  p9, void*  p10);
    /// <summary>
    /// The reader takes its own reference on the source. By default, shutting down the reader shuts
    /// down the source too, so a source meant to outlive the reader needs the
    /// disconnect-on-shutdown attribute in p1.
    /// </summary>
    [DllImport("mfreadwrite.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  MFCreateSourceReaderFromMediaSource(IMFMediaSource*  p0, IMFAttributes*  p1, IMFSourceReader**  p2);
    [DllImport("ole32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  CoTaskMemFree(void*  p0);
    /// <summary>
    /// A critical section must be initialized before the first EnterCriticalSection and deleted
    /// only once no thread owns it or waits on it. Ownership is recursive, so each Enter needs one
    /// matching Leave on the same thread.
    /// </summary>
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION*  p0);
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  LeaveCriticalSection(_RTL_CRITICAL_SECTION*  p0);
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  EnterCriticalSection(_RTL_CRITICAL_SECTION*  p0);
    [DllImport("ole32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  CoUninitialize();
    /// <summary>
    /// Must come before Media Foundation calls such as MFCreateSample or MFCreateMemoryBuffer, and
    /// each successful call needs a matching MFShutdown. p1 selects full or lite startup.
    /// </summary>
    [DllImport("mfplat.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern int  MFStartup(uint  p0, uint  p1);
    [DllImport("mfplat.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern int  MFShutdown();
    /// <summary>
    /// Frees the media type's format block and releases its pUnk member, but not the structure
    /// itself. MoInitMediaType is the counterpart and allocates a format block of p1 bytes.
    /// </summary>
    [DllImport("msdmo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  MoFreeMediaType(_AMMediaType*  p0);
    [DllImport("ucrtbase.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  puts(sbyte*  p0);
    [DllImport("msdmo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  MoInitMediaType(_AMMediaType*  p0, uint  p1);
    [DllImport("mfplat.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  MFCreateMediaType(IMFMediaType**  p0);
    /// <summary>
    /// Frees whatever the PROPVARIANT owns, such as strings or interface references, and resets its
    /// type to empty so it can be reused.
    /// </summary>
    [DllImport("ole32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  PropVariantClear(tagPROPVARIANT*  p0);
    [DllImport("ole32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  CoInitialize(void*  p0);
    /// <summary>
    /// Enumerates transforms in category p0 that match p1's flags and the optional input and output
    /// types; a null type matches any. The caller releases each returned IMFActivate and frees the
    /// array with CoTaskMemFree.
    /// </summary>
    [DllImport("mfplat.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  MFTEnumEx(_GUID  p0, uint  p1, MidlFlags*  p2, MidlFlags*  p3, IMFActivate***  p4, uint*  p5);
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  TerminateThread(void*  p0, uint  p1);
    /// <summary>
    /// A value of 0 only gives the rest of the current time slice to another ready thread.
    /// </summary>
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  Sleep(uint  p0);
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe IVideophoneEngine*  GetVideophoneEngine();
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void ReleaseVideophoneEngine(IVideophoneEngine* p0);
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe IClientSession*  GetClientSession();
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void stiRemoteLogEventSend(std.StringValue* p0);
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void stiOSStaticDataFolderSet(std.StringValue*  p0);
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void stiOSDynamicDataFolderSet(std.StringValue*  p0);
    /// <summary>
    /// U1 marshals the result as a single byte to match a native bool. The default bool marshalling
    /// reads four bytes and could pick up stray upper bytes.
    /// </summary>
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe bool IsStreamGood(std.ios_base*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int GetStreamState(std.ios_base* p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  SetStreamState(std.ios_base*  p0, int  p1, int  p2);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe long SeekStreamPosition(std.ios_base*  p0, long  p1);
    /// <summary>
    /// The two StreamWidth overloads differ only in arity, so the argument count picks which native
    /// entry point runs.
    /// </summary>
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe long StreamWidth(std.ios_base*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe long StreamWidth(std.ios_base*  p0, long  p1);
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  SetCriticalSectionSpinCount(_RTL_CRITICAL_SECTION*  p0, uint  p1, uint  p2);
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe CAtlComModule*  GetComModule(CAtlComModule*  p0);
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void RegisterComModule(CAtlComModule*  p0);
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void UnregisterComModule(CAtlComModule*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.OutputStream*  WriteValue(std.OutputStream*  p0, double  p1);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.OutputStream*  WriteValue(std.OutputStream*  p0, ulong  p1);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void FlushOutput(std.OutputStream*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void CloseStream(std.InputStream*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void ReleaseStreamBuffer(std.StreamBuffer*  p0);
    /// <summary>
    /// The bool parameter is marshalled as one byte for the same reason as IsStreamGood's result,
    /// and SetStreamFlags below does the same.
    /// </summary>
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.OutputStream*  WriteBuffer(std.OutputStream*  p0, std.StreamBuffer*  p1, [MarshalAs(UnmanagedType.U1)] bool  p2, int  p3);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.InputStream*  SkipWhitespace(std.InputStream*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe sbyte PeekChar(std.InputStream*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.StreamBuffer*  GetStreamBuffer(std.InputStream*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void SetStreamFlags(std.InputStream*  p0, int  p1, [MarshalAs(UnmanagedType.U1)] bool  p2);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe sbyte*  GetBufferBegin(std.StreamBuffer*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void SetWritePointers(std.StreamBuffer*  p0, sbyte*  p1, sbyte*  p2, sbyte*  p3);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe sbyte*  GetBufferEnd(std.StreamBuffer*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void SetBufferPointers(std.StreamBuffer*  p0, sbyte*  p1, sbyte*  p2, sbyte*  p3);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void SetBufferOffset(std.StreamBuffer*  p0, int  p1);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe sbyte*  GetBufferNext(std.StreamBuffer*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe sbyte*  GetBufferPrevious(std.StreamBuffer*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe sbyte*  GetBufferCurrent(std.StreamBuffer*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe sbyte*  GetBufferBase(std.StreamBuffer*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.OutputStream*  CopyOutputStream(std.OutputStream*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void ReleaseOutputStream(std.OutputStream*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.OutputStream*  GetStreamBufferFor(std.InputStream*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void SetWritePointers(std.StreamBuffer*  p0, sbyte*  p1, sbyte*  p2);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.StreamBuffer*  ResetBuffer(std.StreamBuffer*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe sbyte*  GetBufferEndPointer(std.StreamBuffer*  p0);
    /// <summary>
    /// p1 is a signed byte, so character values above 127 arrive negative: 0xE9 is passed as -23.
    /// </summary>
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int PutChar(std.StreamBuffer*  p0, sbyte  p1);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe long WriteBufferCount(std.StreamBuffer*  p0, sbyte*  p1, long  p2);
    [DllImport("ucrtbase.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  free(void*  p0);
    [DllImport("oleaut32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  SysFreeString(char*  p0);
    /// <summary>
    /// Parses an unsigned 64-bit number from p0 in base p2 and stores the end of the parsed text in
    /// p1. Base 0 detects the prefix, so 0x1F gives 31 and 017 gives 15. On overflow it returns the
    /// maximum value and sets errno to ERANGE. The pointer from _errno reaches the calling thread's
    /// own errno.
    /// </summary>
    [DllImport("ucrtbase.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe ulong  strtoull(sbyte*  p0, sbyte**  p1, int  p2);
    /// <summary>
    /// Raises a structured exception with code p0, flags p1 and p2 arguments read from p3. With the
    /// noncontinuable flag set, execution cannot resume after a handler returns.
    /// </summary>
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  RaiseException(uint  p0, uint  p1, uint  p2, uint*  p3);
    [DllImport("ucrtbase.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int*  _errno();
    /// <summary>
    /// Returns a BSTR's byte length without its terminator. A string made by SysAllocStringByteLen
    /// with length 6 reports 6 here, which is three UTF-16 characters.
    /// </summary>
    [DllImport("oleaut32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe uint  SysStringByteLen(char*  p0);
    /// <summary>
    /// Copies p1 bytes from p0 into a new BSTR and appends a terminator; the result is released
    /// with SysFreeString.
    /// </summary>
    [DllImport("oleaut32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe char*  SysAllocStringByteLen(sbyte*  p0, uint  p1);
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern uint  GetLastError();
    /// <summary>
    /// Sets process-wide COM security. It can succeed only once per process, after COM
    /// initialization and before any interface is marshalled. Later calls fail with RPC_E_TOO_LATE.
    /// </summary>
    [DllImport("ole32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  CoInitializeSecurity(void*  p0, int  p1, tagSOLE_AUTHENTICATION_SERVICE*  p2, void*  p3, uint  p4, uint  p5, void*  p6, uint  p7, void*  p8);
    [DllImport("oleaut32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe char*  SysAllocString(char*  p0);
    /// <summary>
    /// Clears the destination before deep-copying the source, so p0 must already hold an
    /// initialized VARIANT.
    /// </summary>
    [DllImport("oleaut32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  VariantCopy(tagVARIANT*  p0, tagVARIANT*  p1);
    [DllImport("ole32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  CoSetProxyBlanket(IUnknown*  p0, uint  p1, uint  p2, char*  p3, uint  p4, uint  p5, void*  p6, uint  p7);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ReportLibraryError(sbyte*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ReportWarning(sbyte*  p0);
    /// <summary>
    /// U1 again makes the one-byte native bool result read correctly.
    /// </summary>
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern bool  HasPendingException();
    /// <summary>
    /// Fails while any window of the class still exists, so those windows must be destroyed first.
    /// </summary>
    [DllImport("user32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  UnregisterClassA(sbyte*  p0, HINSTANCE__*  p1);
    [DllImport("oleaut32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  VariantClear(tagVARIANT*  p0);
    [DllImport("vcruntime140.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int  __FrameUnwindFilter(_EXCEPTION_POINTERS*  p0);
    [DllImport("vcruntime140.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void**  __current_exception_context();
    /// <summary>
    /// terminate and abort end the process without returning, so no cleanup after either call runs.
    /// </summary>
    [DllImport("ucrtbase.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  terminate();
    [DllImport("vcruntime140.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void**  __current_exception();
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void*  _getFiberPtrId();
    /// <summary>
    /// Runs the C runtime's exit-time cleanup, such as atexit handlers and stream flushing, without
    /// ending the process.
    /// </summary>
    [DllImport("ucrtbase.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  _cexit();
    [DllImport("ucrtbase.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  abort();
    /// <summary>
    /// Sets the stack-protection cookie. It must run before any cookie-protected function returns,
    /// since changing the cookie under an active protected frame makes that frame's check fail.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MelralixNative")]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  __security_init_cookie();
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe int*  AllocateElements(std.ElementAllocator*  p0, uint  p1);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  AppendFill(std.StringValue*  p0, uint  p1, sbyte  p2);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  AssignString(std.StringValue*  p0, std.StringValue*  p1);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  _atexit_m(delegate*<void>  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  DecrementRefCount(uint  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  EmplaceStringSlot(std.HandleVector*  p0, std.StringValue*  p1);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  FreeBuffer(uint  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  GrowAndInsertHandle(std.SharedHandleVector*  p0, uint  p1, std.SharedHandle*  p2);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  GrowAndInsertString(std.HandleVector*  p0, uint  p1, std.StringValue*  p2);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  InsertStringRange(std.HandleVector*  p0, std.StringValue*  p1, std.StringValue*  p2, std.forward_iterator_tag  p3);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ReleaseString(std.StringValue*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  TidyCallbackA(CallbackA*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  TidyCallbackB(CallbackB*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  TidyCallbackC(CallbackC*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  TidyHandleVector(std.SharedHandleVector*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  TidyString(std.StringValue*  p0);
    [DllImport("MelralixNative", EntryPoint="bxj", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  ThrowBadArrayNewLength();
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  byx(uint  p0);
    [DllImport("MelralixNative", EntryPoint="byz", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.StringValue*  AssignChars(std.StringValue*  p0, sbyte*  p1, uint  p2);
    [DllImport("MelralixNative", EntryPoint="cbp", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void*  AllocateLargeBlock(uint  p0);
    [DllImport("MelralixNative", EntryPoint="ccm", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ResetFunction(std.VoidFunctionBase*  p0);
    [DllImport("MelralixNative", EntryPoint="cda", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  DecrementSharedRefCount(uint  p0);
    [DllImport("MelralixNative", EntryPoint="cda", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  DecrementSharedRefCount(void*  p0);
    [DllImport("MelralixNative", EntryPoint="cdj", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  InvokeFunction(std.VoidFunctionBase*  p0);
    [DllImport("MelralixNative", EntryPoint="cds", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  DestroyStringVector(std.HandleVector*  p0);
    [DllImport("MelralixNative", EntryPoint="cds", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  DestroyStringVector(uint  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  cdv(std.np*  p0);
    [DllImport("MelralixNative", EntryPoint="cel", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ConstructStringVectorRange(std.HandleVector*  p0, uint  p1, std.StringValue**  p2, std.StringValue**  p3);
    [DllImport("MelralixNative", EntryPoint="ceu", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  SwapFunction(std.VoidFunctionBase*  p0, std.VoidFunctionBase*  p1);
    [DllImport("MelralixNative", EntryPoint="cev", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  ThrowStringVectorTooLong();
    [DllImport("MelralixNative", EntryPoint="chi", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  DestroyIntVector(std.VectorBase*  p0);
    [DllImport("MelralixNative", EntryPoint="chi", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  DestroyIntVector(uint  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  chl(std.pc*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  chm(std.pd*  p0);
    [DllImport("MelralixNative", EntryPoint="cif", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  PushBackInt(std.VectorBase*  p0, int*  p1);
    [DllImport("MelralixNative", EntryPoint="cjo", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  ThrowIntVectorTooLong();
    [DllImport("MelralixNative", EntryPoint="daz", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.StringValue*  AppendChars(std.StringValue*  p0, sbyte*  p1, uint  p2);
    [DllImport("MelralixNative", EntryPoint="dbs", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ConstructContactCopy(vpe.Contact*  p0, vpe.Contact*  p1);
    [DllImport("MelralixNative", EntryPoint="dbv", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ConstructDataCopy(vpe.Data*  p0, vpe.Data*  p1);
    [DllImport("MelralixNative", EntryPoint="dcb", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  DestroyData(vpe.Data*  p0);
    [DllImport("MelralixNative", EntryPoint="dcc", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ConstructPhysicalAddressCopy(vpe.PhysicalAddress*  p0, vpe.PhysicalAddress*  p1);
    [DllImport("MelralixNative", EntryPoint="dcd", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  DestroyPhysicalAddress(vpe.PhysicalAddress*  p0);
    [DllImport("MelralixNative", EntryPoint="dce", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ConstructNameCopy(vpe.Name*  p0, vpe.Name*  p1);
    [DllImport("MelralixNative", EntryPoint="dcf", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  DestroyName(vpe.Name*  p0);
    [DllImport("MelralixNative", EntryPoint="dcg", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ConstructPhoneNumberCopy(vpe.PhoneNumber*  p0, vpe.PhoneNumber*  p1);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  den(uint  p0);
    [DllImport("MelralixNative", EntryPoint="dju", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  AssignStringVectorRange(std.HandleVector*  p0, std.StringValue*  p1, std.StringValue*  p2, std.forward_iterator_tag  p3);
    [DllImport("MelralixNative", EntryPoint="djv", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.StringValue*  EmplaceStringWithUnusedCapacity(std.HandleVector*  p0, std.StringValue*  p1);
    [DllImport("MelralixNative", EntryPoint="djw", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.StringValue*  EmplaceStringReallocate(std.HandleVector*  p0, uint  p1, std.StringValue*  p2);
    [DllImport("MelralixNative", EntryPoint="dka", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.SharedHandle*  EmplaceHandleReallocate(std.SharedHandleVector*  p0, uint  p1, std.SharedHandle*  p2);
    [DllImport("MelralixNative", EntryPoint="dky", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  ThrowHandleVectorTooLong();
    [DllImport("MelralixNative", EntryPoint="dlc", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ClearAndReserveHandleVector(std.SharedHandleVector*  p0, uint  p1);
    [DllImport("MelralixNative", EntryPoint="dlu", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe std.SharedHandle*  UninitializedCopyHandles(std.SharedHandle*  p0, std.SharedHandle*  p1, std.SharedHandle*  p2, std.Allocator*  p3);
    [DllImport("MelralixNative", EntryPoint="dmf", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  AssignSharedHandle(std.SharedHandle*  p0, std.SharedHandle*  p1);
    [DllImport("MelralixNative", EntryPoint="dmx", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ConstructHandleVectorRange(std.SharedHandleVector*  p0, uint  p1, std.SharedHandle**  p2, std.SharedHandle**  p3);
    [DllImport("MelralixNative", EntryPoint="dnp", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  DestroyCameraMediaBuffer(CameraMediaBuffer*  p0);
    [DllImport("MelralixNative", EntryPoint="dok", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  PushBackDeviceInformation(VectorStorage*  p0, DeviceInformation*  p1);
    [DllImport("MelralixNative", EntryPoint="dra", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ClearDeviceInformationVector(VectorStorage*  p0);
    [DllImport("MelralixNative", EntryPoint="dsc", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe uint  RunWinAudioRenderer(WinAudioRenderer*  p0);
    [DllImport("MelralixNative", EntryPoint="dsq", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ConstructDequeBase(DequeBase*  p0);
    [DllImport("MelralixNative", EntryPoint="dsv", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  TidyDequeBase(DequeBase*  p0);
    [DllImport("MelralixNative", EntryPoint="dsx", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ClearDequeBase(DequeBase*  p0);
    [DllImport("MelralixNative", EntryPoint="dtp", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe SharedPointer2*  DereferenceDequeIterator(DequeIteratorBase*  p0);
    [DllImport("MelralixNative", EntryPoint="due", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  PushBackDequeBase(DequeBase*  p0, SharedPointer2*  p1);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  dxm(std.aez*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  dxn(std.afa*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  dxo(std.afb*  p0);
    [DllImport("MelralixNative", EntryPoint="dyy", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ConstructStringTuple(std.StringTuple*  p0, std._Exact_args_t  p1, std.StringValue*  p2, std.StringValue*  p3);
    [DllImport("MelralixNative", EntryPoint="eco", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  TidyBucketVector(std.BucketVector*  p0);
    [DllImport("MelralixNative", EntryPoint="ecq", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  TidyList(std.StdList*  p0);
    [DllImport("MelralixNative", EntryPoint="edp", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  EraseTreeHead(std.TreeVal*  p0, std.TreeNodeAllocator*  p1);
    [DllImport("MelralixNative", EntryPoint="efk", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  FreeTreeNodeValue(std.TreeNodeAllocator*  p0, std.TreeNode*  p1);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ege(std.aib*  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ehy(std.aiw*  p0);
    [DllImport("MelralixNative", EntryPoint="eiv", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  ConstructIntVector(std.VectorBase*  p0, uint  p1);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  eke(std.ajs*  p0);
    [DllImport("MelralixNative", EntryPoint="eme", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  AtlThrow(int  p0);
    [DllImport("MelralixNative", EntryPoint="eoq", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  AtExitCleanup();
    [DllImport("MelralixNative", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  epv(std.alo*  p0);
    [DllImport("MelralixNative", EntryPoint="erk", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  DestroyWbemObjectVector(std.WbemObjectVector*  p0);
    [DllImport("MelralixNative", EntryPoint="etf", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void  PushBackWbemObject(std.WbemObjectVector*  p0, IWbemClassObject**  p1);
    [DllImport("MelralixNative", EntryPoint="exm", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern void  DeleteArray(int  p0);
    [DllImport("MelralixNative", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.PreserveSig)]
    internal static extern unsafe void*  @new(uint  p0);
}
