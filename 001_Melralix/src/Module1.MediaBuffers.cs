/*
 * Backs camera frame buffers, audio media buffers, the audio device list and the queue of audio
 * packets with raw native helpers. The camera buffer accessors guard shared frame data with a
 * mutex wait of 300 ms, while the CBaseMediaBuffer accessors read and write plain pointer and
 * length fields. The vector and deque helpers manage raw arrays of 8-byte elements: they grow
 * capacity by half, cap element counts so that byte sizes fit in 32 bits, and move elements with
 * memmove. The shared-pointer helpers move, swap and release pairs of an object pointer and a
 * count field, and a move clears the source so that only one holder releases the count. Lock calls
 * must be paired: a successful GetBufferAndLengths keeps its mutex held until ReleaseWriteLock is
 * called.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices.CustomMarshalers;
using System.Runtime.Versioning;
using System.Security;
using std;
using Melralix;
using Melralix.Devices;

internal unsafe partial class Module1
{
  /// <summary>
  /// Waits up to 300 ms on the mutex handle in f18, copies the buffer pointer f10 and the length
  /// f14 to whichever outputs are non-null, then releases the mutex. If the wait returns anything
  /// but 0 (signaled), the outputs are left untouched and the method still returns 0.
  /// </summary>
  internal static unsafe int GetBufferPointers(CameraMediaBuffer* c, byte** ppbBuffer, uint* pcbLength)
  {
    if (WaitForSingleObject(c->f18, 300U) == 0)
    {
      // At least one output pointer is required; when both are null the mutex is released and a
      // negative failure HRESULT is returned.
      if (ppbBuffer == null && pcbLength == null)
      {
        ReleaseMutex(c->f18);
        return -2147467261;
      }
      if (ppbBuffer != null)
        *ppbBuffer = (byte*) c->f10;
      if (pcbLength != null)
        *pcbLength = (uint) c->f14;
      ReleaseMutex(c->f18);
    }
    return 0;
  }

  /// <summary>
  /// Reads f10 without waiting on any mutex, so this call never blocks; only the output pointer is
  /// checked, and a null one yields the failure HRESULT.
  /// </summary>
  internal static unsafe int GetCurrentLength(CameraMediaBuffer* c, uint* pcbCurrentLength)
  {
    if (pcbCurrentLength != null)
    {
      *pcbCurrentLength = c->f10;
      return 0;
    }
    return -2147467261;
  }

  /// <summary>
  /// This is the write-side lock. After a successful 300 ms wait on f14 it hands out the buffer
  /// pointer fC, the current length f10 and, if asked, the maximum length f4, then returns 0 while
  /// still holding the mutex. A wait that does not return 0 gives the failure HRESULT and writes
  /// nothing.
  /// </summary>
  internal static unsafe int GetBufferAndLengths(CameraMediaBuffer* c, byte** ppbBuffer, uint* pcbMaxLength, uint* pcbCurrentLength)
  {
    if (WaitForSingleObject(c->f14, 300U) != 0)
      return -2147467261;
    // A pcbMaxLength pointer alone is not enough; the caller must also ask for the buffer or the
    // current length, or the mutex is released and the failure HRESULT returned.
    if (ppbBuffer == null && pcbCurrentLength == null)
    {
      ReleaseMutex(c->f14);
      return -2147467261;
    }
    if (ppbBuffer != null)
      *ppbBuffer = c->fC;
    if (pcbCurrentLength != null)
      *pcbCurrentLength = c->f10;
    if (pcbMaxLength != null)
      *pcbMaxLength = c->f4;
    return 0;
  }

  /// <summary>
  /// Releases the mutex that GetBufferAndLengths left held. Win32 mutex ownership is per thread, so
  /// this must run on the thread that completed the wait.
  /// </summary>
  internal static unsafe int ReleaseWriteLock(CameraMediaBuffer* c)
  {
    ReleaseMutex(c->f14);
    return 0;
  }

  /// <summary>
  /// Every PlacementNew overload returns _Where unchanged and allocates nothing. The size and the
  /// tag type only select the overload, so construction happens in memory the caller already owns.
  /// </summary>
  internal static unsafe void* PlacementNew(uint size, void* _Where, bg.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, j.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, aa.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, af.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, bc.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, ba.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// Forwards every argument to the ANSI FormatMessageA, so text comes back as single-byte sbyte
  /// characters and the result is FormatMessageA's return value.
  /// </summary>
  internal static unsafe uint FormatMessage(
    uint dwFlags,
    void* lpSource,
    uint dwMessageId,
    uint dwLanguageId,
    sbyte* lpBuffer,
    uint nSize,
    sbyte** Arguments)
  {
    return FormatMessageA(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
  }

  internal static unsafe void* PlacementNew(uint size, void* _Where, ag.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// Both assignment helpers pass the storage and the element pointer straight to PushBackDeviceInformation, so they
  /// behave identically.
  /// </summary>
  internal static unsafe void AssignDeviceInfo(VectorStorage* c, DeviceInformation* _Val) => PushBackDeviceInformation(c, _Val);

  internal static unsafe void AssignDeviceInfoCopy(VectorStorage* c, DeviceInformation* value) => PushBackDeviceInformation(c, value);

  /// <summary>
  /// Reinterprets the address of an interface pointer as a generic out-pointer slot; the pointer
  /// value itself is unchanged.
  /// </summary>
  internal static unsafe void** AsVoidPointerArray(IMMDeviceEnumerator** pp) => (void**) pp;

  internal static unsafe DeviceInformation* IdentityDeviceInfo(DeviceInformation* _Arg) => _Arg;

  internal static unsafe VectorAllocator* AsVectorAllocator(VectorStorage* c) => (VectorAllocator*) c;

  /// <summary>
  /// Does nothing with the given range; DestroyDeviceInfoRange below is empty in the same way.
  /// </summary>
  internal static unsafe void NoOpDeviceInfoPair(VectorStorage* c, DeviceInformation* first, DeviceInformation* last)
  {
  }

  /// <summary>
  /// Computes the next capacity. The current capacity in elements is (f8 - f0) / 8, and it grows by
  /// half. Example: a capacity of 10 gives 10 / 2 = 5 and a candidate of 15; a request for 20
  /// returns 20, and a request for 12 returns 15.
  /// </summary>
  internal static unsafe uint CalculateGrowthCapacity(VectorStorage* c, uint _Newsize)
  {
    uint num1 = (uint) (((byte*) c->f8 - (byte*) c->f0) >> 3);
    uint num2 = num1 / 2U;
    // Overflow guard. If adding half would pass the 536870911-element ceiling, the ceiling itself
    // is returned. Example: for a capacity of 400000000, 400000000 > 536870911 - 200000000 =
    // 336870911.
    if (num1 > 536870911U - num2)
      return 536870911;
    uint num3 = num2 + num1;
    return num3 >= _Newsize ? num3 : _Newsize;
  }

  /// <summary>
  /// 536870911 is the largest element count whose size in 8-byte elements, 4294967288 bytes, still
  /// fits in a uint.
  /// </summary>
  internal static unsafe uint MaxVectorCapacity(VectorStorage* c) => 536870911;

  internal static unsafe DeviceInformation* AllocateDeviceInfoArray(VectorAllocator* c, uint _Count)
  {
    // Counts above the ceiling are handed to ThrowBadArrayNewLength before the multiplication, so _Count * 8 below
    // cannot wrap.
    if (_Count > 536870911U)
      ThrowBadArrayNewLength();
    uint size = _Count * 8U;
    // Byte sizes under 4096 go through AllocateMemory and larger ones through AllocateWithHeader;
    // a size of zero yields null without allocating. Example: 3 elements are 24 bytes via
    // AllocateMemory, while 600 elements are 4800 bytes via AllocateWithHeader.
    void* ptr = size < 4096U ? (size != 0U ? AllocateMemory(size) : (void*) null) : AllocateWithHeader(size);
    return (DeviceInformation*) ptr;
  }

  internal static unsafe VectorAllocator* AsAllocatorFromSource(VectorAllocatorSource* c) => (VectorAllocator*) c;

  internal static unsafe VectorAllocator* AsAllocatorFromStorage(VectorStorage* c) => (VectorAllocator*) c;

  /// <summary>
  /// The element count is the byte distance from f0 to f8 shifted right by 3, because one element
  /// is 8 bytes.
  /// </summary>
  internal static unsafe uint GetVectorSize(VectorStorage* c) => (uint) (((byte*) c->f8 - (byte*) c->f0) >> 3);

  internal static unsafe uint MaxAllocatorCapacity(VectorAllocator* allocator) => 536870911;

  internal static unsafe VectorAllocator* AsAllocatorFromSource2(VectorAllocatorSource* c) => (VectorAllocator*) c;

  internal static unsafe DeviceInformation* IdentityDeviceInfoPointer(DeviceInformation* _Ptr) => _Ptr;

  /// <summary>
  /// Copies the bytes of [_First, _Last) to _Dest with memmove, which tolerates overlapping ranges.
  /// The returned end is _Dest plus the number of whole 8-byte elements times 8; for example, a
  /// 24-byte span returns _Dest + 24.
  /// </summary>
  internal static unsafe DeviceInformation* MoveDeviceInfoBackward(
    DeviceInformation* _First,
    DeviceInformation* _Last,
    DeviceInformation* _Dest,
    VectorAllocator* _Al)
  {
    int num = (int) ((byte*) _Last - (byte*) _First);
    memmove((void*) _Dest, (void*) _First, (uint) num);
    return (DeviceInformation*) ((byte*) _Dest + (num >> 3) * 8);
  }

  internal static unsafe DeviceInformation* DereferenceDeviceInfoIterator(DeviceInformation** _It) => *_It;

  internal static unsafe void DestroyDeviceInfoRange(DeviceInformation* _First, DeviceInformation* _Last, VectorAllocator* _Al)
  {
  }

  /// <summary>
  /// Copies f4 into f0 and returns it, so both fields point at the same element afterwards.
  /// </summary>
  internal static unsafe DeviceInformation* BeginVectorIterator(VectorIteratorBase* c)
  {
    DeviceInformation* f4 = c->f4;
    c->f0 = f4;
    return f4;
  }

  internal static unsafe void DestroyVectorIterator(VectorIteratorBase* c)
  {
  }

  /// <summary>
  /// Starts both f0 and f4 at _Dest and stores the allocator in f8; BeginVectorIterator later
  /// copies f4 back into f0.
  /// </summary>
  internal static unsafe VectorIteratorBase* InitializeVectorProxy(VectorIteratorBase* c, DeviceInformation* _Dest, VectorAllocator* _Al_)
  {
    c->f0 = _Dest;
    c->f4 = _Dest;
    c->f8 = _Al_;
    return c;
  }

  internal static unsafe DeviceInformation* IdentityDeviceInfoValue(DeviceInformation* _Val) => _Val;

  internal static unsafe void* IteratorToVoidPointer(DeviceInformation* _It) => (void*) _It;

  internal static unsafe DeviceInformation* IdentityDeviceInfoArg(DeviceInformation* _Arg) => _Arg;

  /// <summary>
  /// Performs the same memmove copy as the backward variant, but the returned end adds the exact
  /// byte count without rounding to whole elements.
  /// </summary>
  internal static unsafe DeviceInformation* MoveDeviceInfoForward(
    DeviceInformation* _First,
    DeviceInformation* _Last,
    DeviceInformation* _Dest)
  {
    uint num = (uint) (int) ((byte*) _Last - (byte*) _First);
    memmove((void*) _Dest, (void*) _First, num);
    return (DeviceInformation*) ((byte*) _Dest + (int) num);
  }

  internal static unsafe DeviceInformation* DereferenceDeviceInfoValue(DeviceInformation** _Val) => *_Val;

  internal static unsafe DeviceInformation* IdentityDeviceInfoArgument(DeviceInformation* _Arg) => _Arg;

  internal static unsafe void* PlacementNew(uint size, void* _Where, ak.__clr_placement_new_t tag) => _Where;

  internal static unsafe void** AsWResamplerPropsArray(IWMResamplerProps** pp) => (void**) pp;

  internal static unsafe void* PlacementNew(uint size, void* _Where, bn.__clr_placement_new_t tag) => _Where;

  internal static unsafe IMFSourceReaderCallback* IdentityCallback(IMFSourceReaderCallback* c) => c;

  /// <summary>
  /// Both callback stubs ignore their arguments and report success with 0.
  /// </summary>
  internal static unsafe int OnReadSampleStub(MFCallbackBridge* c, uint dwStreamIndex) => 0;

  internal static unsafe int OnEventStub(MFCallbackBridge* c, uint dwStreamIndex, IMFMediaEvent* pEvent) => 0;

  internal static unsafe void* PlacementNew(uint size, void* _Where, ae.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, ab.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// HI32 and LO32 split a 64-bit value into its upper and lower 32 bits, the inverse of
  /// Pack2UINT32AsUINT64. Example: 0x0000000100000002 gives a high part of 1 and a low part of 2.
  /// </summary>
  internal static uint HI32(ulong unPacked) => (uint) (unPacked >> 32);

  internal static uint LO32(ulong unPacked) => (uint) unPacked;

  /// <summary>
  /// Writes both halves in one call; neither output pointer is checked, so both must be valid.
  /// </summary>
  internal static unsafe void Unpack2UINT32AsUINT64(ulong unPacked, uint* punHigh, uint* punLow)
  {
    *punHigh = (uint) (unPacked >> 32);
    *punLow = (uint) unPacked;
  }

  internal static unsafe void* PlacementNew(uint size, void* _Where, bk.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, ao.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, be.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// Stores the current data length in fC, the value that GetBufferAndLength reports; it is stored
  /// exactly as given.
  /// </summary>
  internal static unsafe int SetBufferLength(CBaseMediaBuffer* c, uint ulLength)
  {
    c->fC = ulLength;
    return 0;
  }

  /// <summary>
  /// Reports f8, the capacity stored by InitializeStaticBuffer; the output pointer is written
  /// without a null check.
  /// </summary>
  internal static unsafe int GetMaxLength(CBaseMediaBuffer* c, uint* pcbMaxLength)
  {
    *pcbMaxLength = c->f8;
    return 0;
  }

  /// <summary>
  /// Either output may be null and is then skipped; the call always returns 0.
  /// </summary>
  internal static unsafe int GetBufferAndLength(CBaseMediaBuffer* c, byte** ppBuffer, uint* pcbLength)
  {
    if (ppBuffer != null)
      *ppBuffer = c->f4;
    if (pcbLength != null)
      *pcbLength = c->fC;
    return 0;
  }

  /// <summary>
  /// Both methods return a fixed value, 2 or 1, whatever the buffer state.
  /// </summary>
  internal static unsafe uint GetStaticVersionTwo(CStaticMediaBuffer* c) => 2;

  internal static unsafe uint GetStaticVersionOne(CStaticMediaBuffer* c) => 1;

  /// <summary>
  /// Stores the data pointer in f4, the capacity in f8 and the current length in fC, the fields the
  /// CBaseMediaBuffer accessors read. The data itself is not copied, so pData must outlive the
  /// buffer.
  /// </summary>
  internal static unsafe void InitializeStaticBuffer(CStaticMediaBuffer* c, byte* pData, uint ulSize, uint ulData)
  {
    c->f4 = pData;
    c->f8 = ulSize;
    c->fC = ulData;
  }

  internal static unsafe void* PlacementNew(uint size, void* _Where, k.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// Returns the end pointer f4 as stored; GetVectorBegin below returns the begin pointer f0.
  /// </summary>
  internal static unsafe DeviceInformation* GetVectorEnd(VectorStorage* c) => c->f4;

  internal static unsafe DeviceInformation* GetVectorBegin(VectorStorage* c) => c->f0;

  internal static unsafe void ClearVectorStorage(VectorStorage* c) => ClearDeviceInformationVector(c);

  /// <summary>
  /// Nulls all three pointers so the storage holds no elements. Nothing is freed here, so any
  /// earlier array must already have been released.
  /// </summary>
  internal static unsafe VectorStorage* ResetVectorStorage(VectorStorage* c)
  {
    c->f0 = null;
    c->f4 = null;
    c->f8 = null;
    return c;
  }

  /// <summary>
  /// The tag only selects this overload; the three fields start out null, just as in
  /// ResetVectorStorage.
  /// </summary>
  internal static unsafe VectorAllocatorSource* InitializeVectorZero(VectorAllocatorSource* c, _Zero_then_variadic_args_t tag)
  {
    c->f0 = null;
    c->f4 = null;
    c->f8 = null;
    return c;
  }

  internal static unsafe VectorAllocatorHolder* ResetAllocatorStorage(VectorAllocatorHolder* c)
  {
    c->f0 = null;
    c->f4 = null;
    c->f8 = null;
    return c;
  }

  internal static unsafe VectorAllocator* IdentityAllocator(VectorAllocator* c) => c;

  internal static unsafe void* PlacementNew(uint size, void* _Where, f.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// Field f4 holds the count. A value of zero means there is nothing to release; otherwise f4 is
  /// passed to DecrementSharedRefCount. The object pointer f0 is left as it is.
  /// </summary>
  internal static unsafe void ReleaseSharedPointer(SharedPointer2* c)
  {
    uint f4 = c->f4;
    if (f4 == 0U)
      return;
    DecrementSharedRefCount(f4);
  }

  /// <summary>
  /// Moves both fields to c and zeroes the source, so a later release on _Right sees 0 and skips
  /// DecrementSharedRefCount. The ownership transfer does not change the count.
  /// </summary>
  internal static unsafe SharedPointer2* MoveSharedPointer(SharedPointer2* c, SharedPointer2* _Right)
  {
    c->f0 = _Right->f0;
    c->f4 = _Right->f4;
    _Right->f0 = null;
    _Right->f4 = 0;
    return c;
  }

  /// <summary>
  /// A null pointer with a zero count is the empty state, which every release helper treats as
  /// having nothing to release.
  /// </summary>
  internal static unsafe SharedPointerHolder* InitializeSharedPointerHolder(SharedPointerHolder* c)
  {
    c->f0 = null;
    c->f4 = 0;
    return c;
  }

  internal static unsafe void ReleaseSharedPointerHolder(SharedPointerHolder* c)
  {
    uint f4 = c->f4;
    if (f4 == 0U)
      return;
    DecrementSharedRefCount(f4);
  }

  internal static unsafe SharedPointer2* IdentitySharedPointer(SharedPointer2* _Arg) => _Arg;

  internal static unsafe void MoveSharedPointerHolder(SharedPointerHolder* c, SharedPointerHolder* _Right)
  {
    c->f0 = _Right->f0;
    c->f4 = _Right->f4;
    _Right->f0 = null;
    _Right->f4 = 0;
  }

  internal static unsafe void* PlacementNew(uint size, void* _Where, at.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, o.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, au.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, bd.__clr_placement_new_t tag) => _Where;

  internal static ulong Pack2UINT32AsUINT64(uint unHigh, uint unLow) => (ulong) unHigh << 32 | (ulong) unLow;

  internal static unsafe void** AsTransformArray(IMFTransform** pp) => (void**) pp;

  internal static unsafe void* PlacementNew(uint size, void* _Where, am.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, ax.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, i.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, al.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, q.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// Links the proxy back to its container through f0 and clears the next-proxy link f4.
  /// </summary>
  internal static unsafe _Container_proxy* InitializeContainerProxy(_Container_proxy* c, _Container_base12* _Mycont_)
  {
    c->f0 = _Mycont_;
    c->f4 = (_Container_proxy*) null;
    return c;
  }

  internal static unsafe void ReleaseContainerBase(_Container_base12* c)
  {
  }

  /// <summary>
  /// Initialization is delegated to ConstructDequeBase through the DequeBase view of the same memory.
  /// </summary>
  internal static unsafe DequeStorage* InitializeDequeStorage(DequeStorage* c)
  {
    ConstructDequeBase((DequeBase*) c);
    return c;
  }

  internal static unsafe void ReleaseDequeStorage(DequeStorage* c) => DestroyDequeStorage((DequeBase*) c);

  internal static unsafe SharedPointer* InitializeSharedCountedPointer(SharedPointer* c)
  {
    c->f0 = (_RTL_CRITICAL_SECTION*) null;
    c->f4 = (_Ref_count_base*) null;
    return c;
  }

  internal static unsafe SharedCountedPointerBase* InitializeSharedCountedPointerBase(SharedCountedPointerBase* c)
  {
    c->f0 = (_RTL_CRITICAL_SECTION*) null;
    c->f4 = (_Ref_count_base*) null;
    return c;
  }

  /// <summary>
  /// Returns true exactly when the byte field f3C is nonzero.
  /// </summary>
  internal static unsafe bool IsCameraBufferLocked(WinAudioRenderer* c) => c->f3C != (byte) 0;

  /// <summary>
  /// Has the shape of a Win32 thread start routine: it casts lpParam back to WinAudioRenderer, and
  /// the result of RunWinAudioRenderer becomes the thread's exit code.
  /// </summary>
  internal static unsafe uint WinAudioRendererThreadProc(void* lpParam) => RunWinAudioRenderer((WinAudioRenderer*) lpParam);

  /// <summary>
  /// Reads the count pointer f4 as a uint; a null pointer reads as 0 and is skipped.
  /// </summary>
  internal static unsafe void ReleaseSharedCountedPointer(SharedPointer* c)
  {
    uint f4 = (uint) c->f4;
    if (f4 == 0U)
      return;
    DecrementSharedRefCount(f4);
  }

  /// <summary>
  /// Moves both fields to c and nulls them in _Right, so only c will release the count.
  /// </summary>
  internal static unsafe SharedPointer* MoveSharedCountedPointer(SharedPointer* c, SharedPointer* _Right)
  {
    c->f0 = _Right->f0;
    c->f4 = _Right->f4;
    _Right->f0 = (_RTL_CRITICAL_SECTION*) null;
    _Right->f4 = (_Ref_count_base*) null;
    return c;
  }

  internal static unsafe _RTL_CRITICAL_SECTION* GetCriticalSection(SharedCountedPointerBase* c) => c->f0;

  internal static unsafe void ClearDeque(DequeStorage* c) => ClearDequeBase((DequeBase*) c);

  internal static unsafe void PushDequeValue(DequeStorage* c, SharedPointer2* _Val) => PushBackDequeBase((DequeBase*) c, _Val);

  /// <summary>
  /// f10 is the element count, and IsDequeEmpty below is true exactly when it is zero.
  /// </summary>
  internal static unsafe uint GetDequeSize(DequeStorage* c) => c->f10;

  internal static unsafe bool IsDequeEmpty(DequeStorage* c) => c->f10 == 0U;

  /// <summary>
  /// TidyDequeBase runs first, while the proxy is still attached. f0 is then nulled before its 8-byte block
  /// is deleted, so the deque never keeps a pointer to freed memory.
  /// </summary>
  internal static unsafe void DestroyDequeStorage(DequeBase* c)
  {
    TidyDequeBase(c);
    _Container_proxy* f0 = c->f0;
    c->f0 = (_Container_proxy*) null;
    delete((void*) f0, 8U);
  }

  /// <summary>
  /// Swaps both field pairs in place; no count is touched.
  /// </summary>
  internal static unsafe void SwapSharedCountedPointer(SharedPointer* c, SharedPointer* _Other)
  {
    _RTL_CRITICAL_SECTION* f0 = c->f0;
    c->f0 = _Other->f0;
    _Other->f0 = f0;
    _Ref_count_base* f4 = c->f4;
    c->f4 = _Other->f4;
    _Other->f4 = f4;
  }

  internal static unsafe void ReleaseSharedCountedPointerBase(SharedCountedPointerBase* c)
  {
    uint f4 = (uint) c->f4;
    if (f4 == 0U)
      return;
    DecrementSharedRefCount(f4);
  }

  internal static unsafe DequeIterator* AsDequeIterator(DequeBase* c) => (DequeIterator*) c;

  internal static unsafe DequeAllocator* AsDequeAllocator(DequeBase* c) => (DequeAllocator*) c;

  internal static unsafe void PushDequeValueBase(DequeBase* c, SharedPointer2* _Val) => PushBackDequeBase(c, _Val);

  internal static unsafe bool IsDequeBaseEmpty(DequeBase* c) => c->f10 == 0U;

  internal static unsafe uint GetDequeBaseSize(DequeBase* c) => c->f10;

  internal static unsafe SharedPointer2* GetDequeIteratorValue(DequeIteratorWrapper* c) => DereferenceDequeIterator((DequeIteratorBase*) c);

  internal static unsafe void SwapSharedCountedPointerBase(SharedCountedPointerBase* c, SharedCountedPointerBase* _Right)
  {
    _RTL_CRITICAL_SECTION* f0 = c->f0;
    c->f0 = _Right->f0;
    _Right->f0 = f0;
    _Ref_count_base* f4 = c->f4;
    c->f4 = _Right->f4;
    _Right->f4 = f4;
  }

  internal static unsafe DequeAllocator* AsDequeAllocatorFromMap(DequeMapBase* c) => (DequeAllocator*) c;

  /// <summary>
  /// Returns the address of the size field f10; the accessors that follow expose fC, f8 and the map
  /// pointer f4, so callers can update these fields in place.
  /// </summary>
  internal static unsafe uint* GetDequeSizeField(DequeBase* c) => &c->f10;

  internal static unsafe uint* GetDequeSizeFieldAlias(DequeBase* c) => &c->f10;

  internal static unsafe uint* GetDequeMapSizeField(DequeBase* c) => &c->fC;

  internal static unsafe uint* GetDequeOffsetField(DequeBase* c) => &c->f8;

  internal static unsafe SharedPointer2*** GetDequeMapPointer(DequeBase* c) => &c->f4;

  internal static unsafe void NoOpDequeBase(DequeBase* c)
  {
  }

  /// <summary>
  /// Masks _Off shifted right by one with f8 - 1; in C# the shift binds tighter than &amp;.
  /// Example: f8 = 8 and _Off = 11 give 7 &amp; 5 = 5.
  /// </summary>
  internal static unsafe uint ComputeDequeBlockOffset(DequeBase* c, uint _Off) => (uint) ((int) c->f8 - 1) & _Off >> 1;

  /// <summary>
  /// The new iterator refers to this deque as its container and takes its starting offset from fC.
  /// </summary>
  internal static unsafe DequeIteratorWrapper* CreateDequeIteratorAt(DequeBase* c, DequeIteratorWrapper* result)
  {
    result->f0 = (_Container_base12*) c;
    result->f4 = c->fC;
    return result;
  }

  internal static unsafe DequeIteratorWrapper* InitializeDequeIterator(DequeIteratorWrapper* c, uint offset, _Container_base12* container)
  {
    c->f0 = container;
    c->f4 = offset;
    return c;
  }

  internal static unsafe DequeIteratorBase* InitializeDequeIteratorBase(DequeIteratorBase* c, uint _Off, _Container_base12* _Pdeque)
  {
    c->f0 = _Pdeque;
    c->f4 = _Off;
    return c;
  }

  internal static unsafe DequeIterator* AsDequeIteratorFromBase(DequeBase* c) => (DequeIterator*) c;

  internal static unsafe uint ComputeDequeIteratorOffset(DequeIterator* c, uint _Off) => (uint) ((int) c->f8 - 1) & _Off >> 1;

  internal static unsafe vpe.Audio.Packet* GetAudioPacketFromPointer(SharedPointer2* c) => c->f0;

  internal static unsafe SharedPointer* IdentitySharedCountedPointer(SharedPointer* _Arg) => _Arg;

  internal static unsafe void MoveSharedCountedPointerBase(SharedCountedPointerBase* c, SharedCountedPointerBase* _Right)
  {
    c->f0 = _Right->f0;
    c->f4 = _Right->f4;
    _Right->f0 = (_RTL_CRITICAL_SECTION*) null;
    _Right->f4 = (_Ref_count_base*) null;
  }

  internal static unsafe DequeAllocatorHolder* IdentityDequeAllocatorHolder(DequeAllocatorHolder* c, DequeAllocator* allocator) => c;

  /// <summary>
  /// Exchanges the proxy pointer: it writes the new value and returns the old one, which the caller
  /// must free.
  /// </summary>
  internal static unsafe _Container_proxy* SwapContainerProxy(_Container_proxy** _Val, void** _New_val)
  {
    _Container_proxy* old = *_Val;
    *_Val = (_Container_proxy*) *_New_val;
    return old;
  }

  internal static unsafe void DeallocateContainerProxy(DequeAllocatorHolder* _Al, _Container_proxy* _Ptr) => delete((void*) _Ptr, 8U);

  internal static unsafe DequeMapBase* InitializeDequeMapBase(DequeMapBase* c, _Zero_then_variadic_args_t tag)
  {
    c->f0 = null;
    c->f4 = null;
    c->f8 = null;
    c->fC = null;
    c->f10 = null;
    return c;
  }

  /// <summary>
  /// Allocates one 8-byte proxy, clears its next link, and links the container and the proxy to
  /// each other in both directions.
  /// </summary>
  internal static unsafe void AllocateDequeMap(_Container_base12* c, DequeAllocatorHolder* _Al)
  {
    _Container_proxy* containerProxy = AllocateContainerProxies(_Al, 1U);
    containerProxy->f4 = (_Container_proxy*) null;
    c->f0 = containerProxy;
    containerProxy->f0 = c;
  }

  internal static unsafe PointerArrayAllocator* IdentityDequeAllocator(PointerArrayAllocator* c, DequeAllocator* allocator) => c;

  internal static unsafe void NoOpPointerRelease(SharedPointer2** _Obj)
  {
  }

  internal static unsafe SharedPointer2* IdentitySharedPointerValue(SharedPointer2* _Ptr) => _Ptr;

  /// <summary>
  /// Releases the element's count just as ReleaseSharedPointer does; the element's own storage is
  /// not freed.
  /// </summary>
  internal static unsafe void ReleaseSharedPointerAllocator(DequeAllocator* allocator, SharedPointer2* _Ptr)
  {
    uint f4 = _Ptr->f4;
    if (f4 == 0U)
      return;
    DecrementSharedRefCount(f4);
  }

  internal static unsafe void SwapCriticalSectionPointers(_RTL_CRITICAL_SECTION** _Left, _RTL_CRITICAL_SECTION** _Right)
  {
    _RTL_CRITICAL_SECTION* critCrit = *_Left;
    *_Left = *_Right;
    *_Right = critCrit;
  }

  internal static unsafe DequeIterator* IdentityDequeIterator(DequeIterator* _Val) => _Val;

  /// <summary>
  /// Releases the count when f4 is nonzero, then frees the 8-byte object only when bit 0 of flags
  /// is set. With flags 0 the memory is kept. c is returned in both cases.
  /// </summary>
  internal static unsafe void* DeleteSharedPointer(SharedPointer2* c, uint flags)
  {
    uint f4 = c->f4;
    if (f4 != 0U)
      DecrementSharedRefCount(f4);
    if ((flags & 1U) != 0U)
      delete((void*) c, 8U);
    return (void*) c;
  }

  internal static unsafe void NoOpSentinel(DequeSentinel* c)
  {
  }

  /// <summary>
  /// Follows the same size rules as AllocateDeviceInfoArray: a ceiling of 536870911 and 8 bytes per
  /// proxy, with 4096 bytes choosing the allocator.
  /// </summary>
  internal static unsafe _Container_proxy* AllocateContainerProxies(DequeAllocatorHolder* c, uint _Count)
  {
    if (_Count > 536870911U)
      ThrowBadArrayNewLength();
    uint size = _Count * 8U;
    void* ptr = size < 4096U ? (size == 0U ? (void*) null : AllocateMemory(size)) : AllocateWithHeader(size);
    return (_Container_proxy*) ptr;
  }

  /// <summary>
  /// Zeroes all five fields, leaving the storage with no map and no elements.
  /// </summary>
  internal static unsafe DequeIterator* InitializeDequeAllocatorHolder(DequeIterator* c)
  {
    c->f0 = null;
    c->f4 = null;
    c->f8 = 0U;
    c->fC = 0U;
    c->f10 = 0U;
    return c;
  }

  internal static unsafe vpe.Audio.Packet* GetAudioPacketFromHolder(SharedPointerHolder* c) => c->f0;

  /// <summary>
  /// Uses the same ceiling and allocator choice, since a SharedPointer2 element is also 8 bytes.
  /// </summary>
  internal static unsafe SharedPointer2* AllocateSharedPointers(DequeAllocator* c, uint _Count)
  {
    if (_Count > 536870911U)
      ThrowBadArrayNewLength();
    uint size = _Count * 8U;
    void* ptr = size < 4096U ? (size == 0U ? (void*) null : AllocateMemory(size)) : AllocateWithHeader(size);
    return (SharedPointer2*) ptr;
  }

  internal static unsafe DequeAllocator* IdentityDequeAllocatorValue(DequeAllocator* c) => c;

  internal static unsafe _Container_base12* InitializeContainerBase(_Container_base12* c)
  {
    c->f0 = (_Container_proxy*) null;
    return c;
  }

  internal static unsafe uint MaxDequeCapacity(DequeBase* c) => 536870911;

  /// <summary>
  /// Map slots are 4-byte pointers, so the ceiling is 1073741823, whose byte size of 4294967292
  /// still fits in a uint. Example: 100 slots are 400 bytes and go through AllocateMemory.
  /// </summary>
  internal static unsafe SharedPointer2** AllocatePointerArray(PointerArrayAllocator* c, uint _Count)
  {
    if (_Count > 1073741823U)
      ThrowBadArrayNewLength();
    uint size = _Count * 4U;
    void* ptr = size < 4096U ? (size == 0U ? (void*) null : AllocateMemory(size)) : AllocateWithHeader(size);
    return (SharedPointer2**) ptr;
  }

  internal static unsafe DequeAllocator* AsDequeAllocatorFromBase(DequeBase* c) => (DequeAllocator*) c;

  internal static unsafe uint MaxDequeAllocatorCapacity(DequeAllocator* allocator) => 536870911;

  internal static unsafe DequeAllocator* AsDequeAllocatorFromMapAlias(DequeMapBase* c) => (DequeAllocator*) c;

  internal static unsafe _RTL_CRITICAL_SECTION* IdentityCriticalSection(_RTL_CRITICAL_SECTION* _Val) => _Val;

  /// <summary>
  /// Overwrites both fields without releasing any count previously held in f4.
  /// </summary>
  internal static unsafe void InitializeSharedCountedPointerFields(SharedPointer* c, _RTL_CRITICAL_SECTION* _Px, _Ref_count_base* _Rx)
  {
    c->f0 = _Px;
    c->f4 = _Rx;
  }

  internal static unsafe void DeallocateContainerProxyHolder(DequeAllocatorHolder* _Al, _Container_proxy* _Ptr) => delete((void*) _Ptr, 8U);

  internal static unsafe _Container_proxy* IdentityContainerProxy(_Container_proxy* _Ptr) => _Ptr;

  /// <summary>
  /// Builds the proxy from the container pointer stored at c and clears its next link.
  /// </summary>
  internal static unsafe void InitializeContainerProxyFromBase(_Container_proxy* _Obj, _Container_base12** c)
  {
    _Obj->f0 = *c;
    _Obj->f4 = (_Container_proxy*) null;
  }

  internal static unsafe SharedPointer2* IdentitySharedPointerArg(SharedPointer2* _Arg) => _Arg;

  internal static unsafe _RTL_CRITICAL_SECTION** IdentityCriticalSectionArray(_RTL_CRITICAL_SECTION** _Arg) => _Arg;

  internal static unsafe void NoOpCriticalSection(_RTL_CRITICAL_SECTION* _Obj)
  {
  }

  /// <summary>
  /// Delegates to MoveSharedPointerRange, which copies the pointer slots byte for byte without
  /// touching any count.
  /// </summary>
  internal static unsafe SharedPointer2** CopyPointerRange(SharedPointer2** _First, SharedPointer2** _Last, SharedPointer2** _Dest) => MoveSharedPointerRange(_First, _Last, _Dest);

  internal static unsafe SharedPointer2** DereferencePointerIterator(SharedPointer2*** _It) => *_It;

  /// <summary>
  /// Counts 4-byte slots by shifting the byte difference right by 2; for example, 12 bytes give 3.
  /// </summary>
  internal static unsafe int CountPointerRange(SharedPointer2*** _First, SharedPointer2*** _Last) => (int) ((byte*) *_Last - (byte*) *_First) >> 2;

  internal static unsafe SharedPointer2** OffsetPointerIterator(SharedPointer2*** _It, int _Off) => *_It;

  internal static unsafe void NoOpPointerRange(SharedPointer2** _First, SharedPointer2** _Last)
  {
  }

  internal static unsafe _Container_proxy* IdentityContainerProxyValue(_Container_proxy* _Val) => _Val;

  internal static unsafe void* ContainerProxyToVoidPointer(_Container_proxy* _It) => (void*) _It;

  internal static unsafe _Container_base12** IdentityContainerBaseArray(_Container_base12** _Arg) => _Arg;

  internal static unsafe void* SharedPointerToVoidPointer(SharedPointer2* _It) => (void*) _It;

  internal static unsafe void NoOpPointerIteratorRange(SharedPointer2*** _First, SharedPointer2*** _Last)
  {
  }

  /// <summary>
  /// Copies the slots with memmove, which handles overlapping ranges, and returns _Dest advanced by
  /// the exact byte count.
  /// </summary>
  internal static unsafe SharedPointer2** MoveSharedPointerRange(SharedPointer2** _First, SharedPointer2** _Last, SharedPointer2** _Dest)
  {
    uint num = (uint) (int) ((byte*) _Last - (byte*) _First);
    memmove((void*) _Dest, (void*) _First, num);
    return (SharedPointer2**) ((byte*) _Dest + (int) num);
  }

  internal static unsafe void AssignPointerIterator(SharedPointer2*** _It, SharedPointer2*** _UIt) => *_It = *_UIt;

  internal static unsafe SharedPointer2** DereferencePointerIteratorValue(SharedPointer2*** _Val) => *_Val;

  /// <summary>
  /// Copies f4 into f0 and returns it, following the same pattern as BeginVectorIterator.
  /// </summary>
  internal static unsafe SharedPointer2** BeginPointerVector(PointerVectorIterator* c)
  {
    SharedPointer2** f4 = c->f4;
    c->f0 = f4;
    return f4;
  }

  internal static unsafe void NoOpPointerVector(PointerVectorIterator* c)
  {
  }

  /// <summary>
  /// Starts both positions at _Dest, so the tracked range begins empty.
  /// </summary>
  internal static unsafe PointerVectorIterator* InitializePointerVector(PointerVectorIterator* c, SharedPointer2** _Dest)
  {
    c->f0 = _Dest;
    c->f4 = _Dest;
    return c;
  }

  internal static unsafe void* CriticalSectionToVoidPointer(_RTL_CRITICAL_SECTION* _It) => (void*) _It;

  /// <summary>
  /// Behaves like MoveSharedPointerRange: a memmove of the slots, with the end computed from the
  /// exact byte count.
  /// </summary>
  internal static unsafe SharedPointer2** MovePointerRange(SharedPointer2** _First, SharedPointer2** _Last, SharedPointer2** _Dest)
  {
    uint num = (uint) (int) ((byte*) _Last - (byte*) _First);
    memmove((void*) _Dest, (void*) _First, num);
    return (SharedPointer2**) ((byte*) _Dest + (int) num);
  }

  internal static unsafe SharedPointer2*** IdentityPointerIteratorArg(SharedPointer2*** _Arg) => _Arg;

  internal static unsafe SharedPointer2** IdentityPointerArg(SharedPointer2** _Arg) => _Arg;

  internal static unsafe void AssignPointerValue(SharedPointer2** _Obj, SharedPointer2** c) => *_Obj = *c;

  internal static unsafe SharedPointer2** IdentityPointerValue(SharedPointer2** _Val) => _Val;

  internal static unsafe void* PointerToVoidPointer(SharedPointer2** _It) => (void*) _It;

  internal static unsafe void* PlacementNew(uint size, void* _Where, bl.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// Computes the handle count as (f4 - f0) / 8; for example, 32 bytes give 4.
  /// </summary>
  internal static unsafe uint GetHandleVectorSize(VectorOfHandles* c) => (uint) (((byte*) c->f4 - (byte*) c->f0) >> 3);

  internal static unsafe HandleRefH* GetHandleVectorEnd(VectorOfHandles* c) => c->f4;

  internal static unsafe HandleRefH* GetHandleVectorBegin(VectorOfHandles* c) => c->f0;

  /// <summary>
  /// A zero f4 means there is nothing to release; otherwise f4 is passed to DecrementSharedRefCount.
  /// </summary>
  internal static unsafe void ReleaseHandleVector(HandleVectorHolder* c)
  {
    uint f4 = c->f4;
    if (f4 == 0U)
      return;
    DecrementSharedRefCount(f4);
  }

  /// <summary>
  /// Moves both fields to c and nulls them in _Right, so only c keeps them.
  /// </summary>
  internal static unsafe HandleRef2* MoveHandleRef(HandleRef2* c, HandleRef2* _Right)
  {
    c->f0 = _Right->f0;
    c->f4 = _Right->f4;
    _Right->f0 = null;
    _Right->f4 = null;
    return c;
  }

  /// <summary>
  /// Uses the same 8-byte element size as GetHandleVectorSize.
  /// </summary>
  internal static unsafe uint GetHandleBaseSize(HandleVectorBase* c) => (uint) (((byte*) c->f4 - (byte*) c->f0) >> 3);

  internal static unsafe HandleRef2* GetHandleBaseEnd(HandleVectorBase* c) => c->f4;

  internal static unsafe HandleRef2* GetHandleBaseBegin(HandleVectorBase* c) => c->f0;
}
