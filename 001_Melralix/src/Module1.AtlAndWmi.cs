using ATL;
using std;

internal partial class Module1
{
  /// <summary>
  /// The word at offset 36 equals the node's own address only for a node whose link refers back to
  /// itself, so this returns true exactly in that self-referencing case.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IsSentinel(std.aiw* self) => (byte) (*(int*) ((System.IntPtr) self + 36) == (int) self ? 1 : 0) != (byte) 0;

  /// <summary>
  /// True when the word at offset 36 is zero, which is the state ClearLinkFlag leaves behind.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IsUnlinked(std.aiw* self) => (byte) (*(int*) ((System.IntPtr) self + 36) == 0 ? 1 : 0) != (byte) 0;

  /// <summary>
  /// Each call builds a fresh source with its own completion source, so every pending item request
  /// can be completed independently once it is found by its guid.
  /// </summary>
  internal static ItemsFetchSource CreatePendingRequest(string guid, System.Collections.Concurrent.ConcurrentDictionary<string, ItemsFetchSource> sources, string function)
  {
    ItemsFetchSource source = new ItemsFetchSource();
    source.completionSource = new System.Threading.Tasks.TaskCompletionSource<System.Collections.Generic.IEnumerable<Melralix.Models.Message.IMessageItem>>();
    // TryAdd fails only when the guid is already a key. In that case the earlier entry keeps the
    // key and stays in the dictionary, a line is printed, and the new source is still returned but
    // is not stored, so a lookup by guid will not find it.
    if (!sources.TryAdd(guid, source))
      System.Console.WriteLine("Guid for " + function + " was already in use");
    return source;
  }

  internal static unsafe NativeHandle* GetFirstNode(std.ais* self) => (NativeHandle*) *(int*) self;

  internal static unsafe std.xl* PassThroughXl(std.xl* _Arg) => _Arg;

  /// <summary>
  /// Copies the two words from _Right into self and then zeroes _Right, so only self refers to them
  /// afterwards.
  /// </summary>
  internal static unsafe void TransferPair(MessageSlot* self, MessageSlot* _Right)
  {
    *(int*) self = *(int*) _Right;
    *(int*) ((System.IntPtr) self + 4) = *(int*) ((System.IntPtr) _Right + 4);
    *(int*) _Right = 0;
    *(int*) ((System.IntPtr) _Right + 4) = 0;
  }

  /// <summary>
  /// Writing zero at offset 36 makes IsUnlinked return true for this node. The same pointer is
  /// returned so the call can be chained.
  /// </summary>
  internal static unsafe std.aiw* ClearLinkFlag(std.aiw* self)
  {
    *(int*) ((System.IntPtr) self + 36) = 0;
    return self;
  }

  /// <summary>
  /// The element size is 4 bytes and the base address is read from offset 0. For example, with base
  /// 0x1000 and _Pos 3 the result is 0x100C. No bounds check is made.
  /// </summary>
  internal static unsafe int* ElementAddress(VectorBase* self, uint _Pos) => (int*) ((int) (_Pos * 4U) + *(int*) self);

  /// <summary>
  /// Moves the first, last and end pointers (offsets 0, 4 and 8) from _Right into self. Each field
  /// of _Right is read before it is zeroed, so _Right ends as an empty triple and no storage is
  /// left with two owners.
  /// </summary>
  internal static unsafe VectorBase* TakeBuffer(VectorBase* self, VectorBase* _Right)
  {
    int* endPtr = (int*) *(int*) ((System.IntPtr) _Right + 8);
    *(int*) ((System.IntPtr) _Right + 8) = 0;
    int* lastPtr = (int*) *(int*) ((System.IntPtr) _Right + 4);
    *(int*) ((System.IntPtr) _Right + 4) = 0;
    int* firstPtr = (int*) *(int*) _Right;
    *(int*) _Right = 0;
    *(int*) self = (int) firstPtr;
    *(int*) ((System.IntPtr) self + 4) = (int) lastPtr;
    *(int*) ((System.IntPtr) self + 8) = (int) endPtr;
    return self;
  }

  /// <summary>
  /// The three pointers are zeroed first so that self is a well-defined empty triple before ConstructIntVector is
  /// called with _Count. _Al is not used here.
  /// </summary>
  internal static unsafe VectorBase* AllocateStorage(VectorBase* self, uint _Count, ElementAllocator* _Al)
  {
    *(int*) self = 0;
    *(int*) ((System.IntPtr) self + 4) = 0;
    *(int*) ((System.IntPtr) self + 8) = 0;
    ConstructIntVector(self, _Count);
    return self;
  }

  internal static unsafe NativeHandle* GetRootNode(std.aix* self) => (NativeHandle*) *(int*) self;

  internal static unsafe ElementAllocator* IdentityAllocator(ElementAllocator* _Arg) => _Arg;

  /// <summary>
  /// Returns what *_Val held before the call and stores *_New_val in its place, in the way
  /// std::exchange does.
  /// </summary>
  internal static unsafe int* ExchangePointer(int** _Val, void** _New_val)
  {
    int oldValue = *(int*) _Val;
    *(int*) _Val = *(int*) _New_val;
    return (int*) oldValue;
  }

  /// <summary>
  /// Copies the three pointer values into self in first, last, end order. The tag and the allocator
  /// take no part in the result.
  /// </summary>
  internal static unsafe VectorProxy* AssignTriple(
    VectorProxy* self,
    std._One_then_variadic_args_t tag,
    ElementAllocator* _Val1,
    int** first,
    int** last,
    int** end)
  {
    *(int*) self = *(int*) first;
    *(int*) ((System.IntPtr) self + 4) = *(int*) last;
    *(int*) ((System.IntPtr) self + 8) = *(int*) end;
    return self;
  }

  /// <summary>
  /// Leaves self as an all-null triple, the empty state that TakeBuffer also gives the source it
  /// moves from.
  /// </summary>
  internal static unsafe VectorProxy* ResetTriple(VectorProxy* self, std._One_then_variadic_args_t tag, ElementAllocator* _Val1)
  {
    *(int*) self = 0;
    *(int*) ((System.IntPtr) self + 4) = 0;
    *(int*) ((System.IntPtr) self + 8) = 0;
    return self;
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe ElementAllocator* IdentityOfPointer(ElementAllocator* self, ElementAllocator* other) => self;

  /// <summary>
  /// A zero word at offset 0 means no block is held, so DestroyIntVector is called only for a non-zero value.
  /// </summary>
  internal static unsafe void ReleaseBlock(std.aja* self)
  {
    uint block = (uint) *(int*) self;
    if (block != 0U)
      DestroyIntVector(block);
  }

  /// <summary>
  /// The 8-byte node is freed only when _Dealloc is true. Otherwise this call has no effect.
  /// </summary>
  internal static unsafe void DeallocateNode(std.ajb* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Dealloc)
  {
    if (_Dealloc)
      delete((void*) self, 8U);
  }

  /// <summary>
  /// The node's payload begins 4 bytes into the node, after its first word.
  /// </summary>
  internal static unsafe void* GetPayloadAddress(std.ajb* self) => (void*) ((System.IntPtr) self + 4);

  internal static unsafe std.IntVectorVal* InitIntVectorVal(std.IntVectorVal* self, int* _First, int* _Last, int* _End)
  {
    *(int*) self = (int) _First;
    *(int*) ((System.IntPtr) self + 4) = (int) _Last;
    *(int*) ((System.IntPtr) self + 8) = (int) _End;
    return self;
  }

  /// <summary>
  /// 1073741823 is the largest count whose byte size still fits in 32 bits: 1073741823 × 4 =
  /// 4294967292. A larger count goes to ThrowIntVectorTooLong before any allocation is tried.
  /// </summary>
  internal static unsafe void ReserveChecked(VectorBase* self, uint _Newcapacity)
  {
    if (_Newcapacity > 1073741823U)
      ThrowIntVectorTooLong();
    ReserveUnchecked(self, _Newcapacity);
  }

  /// <summary>
  /// Only ReserveChecked applies the size limit, so callers that come here directly must keep
  /// _Newcapacity at or below 1073741823.
  /// </summary>
  internal static unsafe void ReserveUnchecked(VectorBase* self, uint _Newcapacity)
  {
    // After allocation, first and last both point at the new storage, so the vector is empty. End
    // points one past the reserved area. For example, capacity 3 at 0x2000 gives end 0x200C. The
    // three old pointers are overwritten without being read.
    int* storage = AllocateElements((ElementAllocator*) self, _Newcapacity);
    *(int*) self = (int) storage;
    *(int*) ((System.IntPtr) self + 4) = (int) storage;
    *(int*) ((System.IntPtr) self + 8) = (int) (_Newcapacity * 4) + (int) storage;
  }

  internal static unsafe ElementAllocator* ForwardAllocator(ElementAllocator* _Arg) => _Arg;

  internal static unsafe int** ForwardPointerRef(int** _Arg) => _Arg;

  internal static unsafe ElementAllocator* ForwardPointer(ElementAllocator* _Arg) => _Arg;

  internal static unsafe std.ais* ForwardHandle(std.ais* _Arg) => _Arg;

  internal static unsafe std.aiy* ForwardLink(std.aiy* self) => self;

  /// <summary>
  /// Works like TransferPair: the two words move to self and _Right is left zeroed.
  /// </summary>
  internal static unsafe std.ais* MoveNodeLinks(std.ais* self, std.ais* _Right)
  {
    *(int*) self = *(int*) _Right;
    *(int*) ((System.IntPtr) self + 4) = *(int*) ((System.IntPtr) _Right + 4);
    *(int*) _Right = 0;
    *(int*) ((System.IntPtr) _Right + 4) = 0;
    return self;
  }

  /// <summary>
  /// Puts both words to zero, the same state MoveNodeLinks and MoveAssignNode leave in their
  /// source.
  /// </summary>
  internal static unsafe std.aix* InitNodePair(std.aix* self)
  {
    *(int*) self = 0;
    *(int*) ((System.IntPtr) self + 4) = 0;
    return self;
  }

  internal static unsafe std.ais* ForwardNodeHandle(std.ais* _Arg) => _Arg;

  /// <summary>
  /// Moves both words and zeroes the source. Nothing is returned, unlike MoveNodeLinks.
  /// </summary>
  internal static unsafe void MoveAssignNode(std.aix* self, std.aix* _Right)
  {
    *(int*) self = *(int*) _Right;
    *(int*) ((System.IntPtr) self + 4) = *(int*) ((System.IntPtr) _Right + 4);
    *(int*) _Right = 0;
    *(int*) ((System.IntPtr) _Right + 4) = 0;
  }

  /// <summary>
  /// Placement form: the memory at _Where already exists, so it is returned unchanged and size is
  /// ignored.
  /// </summary>
  internal static unsafe void* PlacementNew(uint size, void* _Where, ay.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// The block handle is kept at offset 4, not offset 0. A zero value there means nothing is
  /// released.
  /// </summary>
  internal static unsafe void ReleaseHeapBlock(std.ajp* self)
  {
    uint block = (uint) *(int*) ((System.IntPtr) self + 4);
    if (block != 0U)
      DecrementSharedRefCount(block);
  }

  internal static unsafe void DestroyNode(std.ajq* self) => eke((std.ajs*) self);

  internal static unsafe void DestroyTreeNode(std.ajs* self) => eke(self);

  /// <summary>
  /// Same offset-4 check as ReleaseHeapBlock, applied to the pair type.
  /// </summary>
  internal static unsafe void ReleaseHeapBlockPair(std.ajt* self)
  {
    uint block = (uint) *(int*) ((System.IntPtr) self + 4);
    if (block != 0U)
      DecrementSharedRefCount(block);
  }

  /// <summary>
  /// Offset 36 is the link slot that IsSentinelNode and IsUnlinkedNode test and that
  /// ClearLinkFlagNode zeroes.
  /// </summary>
  internal static unsafe void SetNextPointer(std.ajs* self, std.aju* _Ptr) => *(int*) ((System.IntPtr) self + 36) = (int) _Ptr;

  internal static unsafe std.aju* GetNextPointer(std.ajs* self) => (std.aju*) *(int*) ((System.IntPtr) self + 36);

  /// <summary>
  /// True when the link at offset 36 points back to the node itself.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IsSentinelNode(std.ajs* self) => (byte) (*(int*) ((System.IntPtr) self + 36) == (int) self ? 1 : 0) != (byte) 0;

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IsUnlinkedNode(std.ajs* self) => (byte) (*(int*) ((System.IntPtr) self + 36) == 0 ? 1 : 0) != (byte) 0;

  /// <summary>
  /// Works the same way as CreatePendingRequest, but the completion source carries an item count.
  /// If the guid is a duplicate, the returned source is not stored in the dictionary.
  /// </summary>
  internal static FetchCountCompletion CreatePendingTaskRequest(
    string guid,
    System.Collections.Concurrent.ConcurrentDictionary<string, FetchCountCompletion> sources,
    string function)
  {
    FetchCountCompletion source = new FetchCountCompletion();
    source.completionSource = new System.Threading.Tasks.TaskCompletionSource<int>();
    if (!sources.TryAdd(guid, source))
      System.Console.WriteLine("Guid for " + function + " was already in use");
    return source;
  }

  internal static string NewTaskId() => System.Guid.NewGuid().ToString();

  internal static unsafe NativeBlock* GetHeadNode(std.ajp* self) => (NativeBlock*) *(int*) self;

  /// <summary>
  /// Zeroing the link at offset 36 makes IsUnlinkedNode true. The node is returned so the call can
  /// be chained.
  /// </summary>
  internal static unsafe std.ajs* ClearLinkFlagNode(std.ajs* self)
  {
    *(int*) ((System.IntPtr) self + 36) = 0;
    return self;
  }

  internal static unsafe NativeBlock* GetRootHandle(std.ajt* self) => (NativeBlock*) *(int*) self;

  /// <summary>
  /// Frees the 8-byte link node only when _Dealloc is set.
  /// </summary>
  internal static unsafe void DeallocateLinkNode(std.ajw* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Dealloc)
  {
    if (_Dealloc)
      delete((void*) self, 8U);
  }

  /// <summary>
  /// As with GetPayloadAddress, the payload starts after the first 4-byte word.
  /// </summary>
  internal static unsafe void* GetLinkPayload(std.ajw* self) => (void*) ((System.IntPtr) self + 4);

  internal static unsafe std.ajp* ForwardNodePointer(std.ajp* _Arg) => _Arg;

  internal static unsafe std.aju* ForwardLinkPointer(std.aju* self) => self;

  /// <summary>
  /// Moves both words from _Right into self and zeroes _Right, so only self keeps them.
  /// </summary>
  internal static unsafe std.ajp* MoveNodeAssign(std.ajp* self, std.ajp* _Right)
  {
    *(int*) self = *(int*) _Right;
    *(int*) ((System.IntPtr) self + 4) = *(int*) ((System.IntPtr) _Right + 4);
    *(int*) _Right = 0;
    *(int*) ((System.IntPtr) _Right + 4) = 0;
    return self;
  }

  internal static unsafe std.ajt* InitLinkPair(std.ajt* self)
  {
    *(int*) self = 0;
    *(int*) ((System.IntPtr) self + 4) = 0;
    return self;
  }

  internal static unsafe std.ajp* ForwardHeadPointer(std.ajp* _Arg) => _Arg;

  /// <summary>
  /// Same two-word move as MoveNodeAssign, with no return value.
  /// </summary>
  internal static unsafe void MoveLinkAssign(std.ajt* self, std.ajt* _Right)
  {
    *(int*) self = *(int*) _Right;
    *(int*) ((System.IntPtr) self + 4) = *(int*) ((System.IntPtr) _Right + 4);
    *(int*) _Right = 0;
    *(int*) ((System.IntPtr) _Right + 4) = 0;
  }

  internal static unsafe void* PlacementNew(uint size, void* _Where, aq.__clr_placement_new_t tag) => _Where;

  internal static unsafe void* PlacementNew(uint size, void* _Where, g.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// Values that are zero or negative when read as signed are returned unchanged, so an existing
  /// failure code passes through. A positive code keeps its low 16 bits and is ORed with
  /// 0x80070000. For example, 5 becomes 0x80070005.
  /// </summary>
  internal static int HRESULT_FROM_WIN32(uint x) => (int) ((int) x <= 0 ? x : x & (uint) ushort.MaxValue | 2147942400U);

  /// <summary>
  /// When the value at offset 20 is at least 8, the characters live in a separate block whose
  /// address is at offset 0. Otherwise they are stored inline starting at self.
  /// </summary>
  internal static unsafe char* GetCharBuffer(std.WideStringVal* self)
  {
    char* ptr = (char*) self;
    if (8U <= *(uint*) ((System.IntPtr) self + 20))
      ptr = (char*) *(int*) self;
    return ptr;
  }

  /// <summary>
  /// _Count is measured in 16-bit characters, so it is doubled to get bytes. memmove keeps the copy
  /// correct even when the two ranges overlap.
  /// </summary>
  internal static unsafe char* CopyChars(char* _First1, char* _First2, uint _Count)
  {
    memmove((void*) _First1, (void*) _First2, _Count << 1);
    return _First1;
  }

  /// <summary>
  /// Points 21 bytes into the array.
  /// </summary>
  internal static unsafe sbyte* GetBufferTail(StringStorage* _Array) => (sbyte*) _Array + 21;

  internal static unsafe std.WideCharAllocator* IdentityView(std.WideCharAllocator* self) => self;

  internal static unsafe sbyte* ReadIteratorValue(sbyte** _It) => (sbyte*) *(int*) _It;

  /// <summary>
  /// Writes digits backwards, each one just before _RNext, and returns the address of the most
  /// significant digit. The caller must supply room for up to 20 digits before the starting
  /// pointer.
  /// </summary>
  internal static unsafe sbyte* WriteUnsignedDecimal(sbyte* _RNext, ulong _UVal)
  {
    // Values above 32 bits are split into 9-digit chunks so that the inner arithmetic stays in
    // 32-bit division.
    if (_UVal > (ulong) uint.MaxValue)
    {
      ulong quotient;
      do
      {
        uint chunk = (uint) (_UVal - (quotient = _UVal / 1000000000UL) * 1000000000UL);
        _UVal = quotient;
        // Each chunk always produces exactly nine digits, with leading zeros kept. For example,
        // 5000000000 first gives chunk 0, written as "000000000", and leaves 5, so the final text
        // is "5000000000".
        for (uint index = 9; index > 0U; --index)
        {
          _RNext = _RNext - 1;
          uint chunkQuotient = chunk / 10U;
          *_RNext = (sbyte) ((int) chunk - (int) chunkQuotient * 10 + 48);
          chunk = chunkQuotient;
        }
      }
      while (_UVal > (ulong) uint.MaxValue);
    }
    uint value = (uint) _UVal;
    // The do-while writes at least one digit, so zero produces "0" rather than an empty string.
    do
    {
      _RNext = _RNext - 1;
      uint valueQuotient = value / 10U;
      *_RNext = (sbyte) ((int) value - (int) valueQuotient * 10 + 48);
      value = valueQuotient;
    }
    while (value != 0U);
    return _RNext;
  }

  internal static unsafe void NoOpRangeCheck(sbyte** _First, sbyte** _Last)
  {
  }

  internal static unsafe OperatorTag* IdentityStream(OperatorTag* _Arg) => _Arg;

  /// <summary>
  /// Passes 8192 and 12288 to SetStreamState and returns the same stream so the call can sit inside
  /// an expression.
  /// </summary>
  internal static unsafe std.ios_base* ConfigureStreamFlags(std.ios_base* _Iosbase)
  {
    SetStreamState(_Iosbase, 8192, 12288);
    return _Iosbase;
  }

  /// <summary>
  /// The exception is raised with no arguments.
  /// </summary>
  internal static unsafe void RaiseSehException(uint dwExceptionCode, uint dwExceptionFlags) => RaiseException(dwExceptionCode, dwExceptionFlags, 0U, (uint*) null);

  internal static unsafe ATL.CAtlException* SetAtlExceptionHResult(ATL.CAtlException* self, int hr)
  {
    *(int*) self = hr;
    return self;
  }

  internal static unsafe void NoOpCriticalSectionInit(ATL.CComCriticalSection* self)
  {
  }

  /// <summary>
  /// A zero return from the call counts as failure. The last Win32 error is then converted with the
  /// same formula HRESULT_FROM_WIN32 uses, so error 8 becomes 0x80070008. On success the result is
  /// 0.
  /// </summary>
  internal static unsafe int InitCriticalSectionChecked(ATL.CComCriticalSection* self)
  {
    int result = 0;
    if (SetCriticalSectionSpinCount((_RTL_CRITICAL_SECTION*) self, 0U, 0U) == 0)
    {
      uint lastError = GetLastError();
      uint hresult = (int) lastError <= 0 ? lastError : lastError & (uint) ushort.MaxValue | 2147942400U;
      result = (int) hresult;
    }
    return result;
  }

  /// <summary>
  /// Always reports success, because the deletion gives no status to pass on.
  /// </summary>
  internal static unsafe int DeleteCriticalSectionChecked(ATL.CComCriticalSection* self)
  {
    DeleteCriticalSection((_RTL_CRITICAL_SECTION*) self);
    return 0;
  }

  /// <summary>
  /// The instance handle is kept at offset 4 of the module structure.
  /// </summary>
  internal static unsafe HINSTANCE__* GetModuleInstance(ATL.CAtlBaseModule* self) => (HINSTANCE__*) *(int*) ((System.IntPtr) self + 4);

  /// <summary>
  /// A null source gives a null string with no allocation and no error.
  /// </summary>
  internal static unsafe ComBstr* AssignFromWideString(ComBstr* self, char* pSrc)
  {
    if (pSrc == (char*) null)
    {
      *(int*) self = 0;
    }
    else
    {
      char* copy = SysAllocString(pSrc);
      *(int*) self = (int) copy;
      // self is written before the check, so it holds null when AtlThrow is reached.
      if (copy == (char*) null)
        AtlThrow(-2147024882);
    }
    return self;
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe ComBstr* CopyBstrFrom(ComBstr* self, ComBstr* src)
  {
    // A null source yields a null copy without any error. AtlThrow is reached only when a non-null
    // source failed to copy.
    char* copy = DuplicateBstr(src);
    *(int*) self = (int) copy;
    if (*(int*) src != 0 && copy == (char*) null)
      AtlThrow(-2147024882);
    return self;
  }

  /// <summary>
  /// Ownership of the string moves to self and src is left null, so only one of them will free it.
  /// </summary>
  internal static unsafe ComBstr* MoveBstr(ComBstr* self, ComBstr* src)
  {
    *(int*) self = *(int*) src;
    *(int*) src = 0;
    return self;
  }

  internal static unsafe char* GetBstrPointer(ComBstr* self) => (char*) *(int*) self;

  /// <summary>
  /// The copy is made by byte length rather than by scanning for a terminator, so embedded nulls
  /// and odd byte lengths are kept exactly.
  /// </summary>
  internal static unsafe char* DuplicateBstr(ComBstr* self)
  {
    uint bstr = (uint) *(int*) self;
    if (bstr == 0U)
      return (char*) null;
    return SysAllocStringByteLen((sbyte*) *(int*) self, SysStringByteLen((char*) bstr));
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IsBstrEmpty(ComBstr* self) => (byte) (*(int*) self == 0 ? 1 : 0) != (byte) 0;

  internal static unsafe void FreeBstr(ComBstr* self) => SysFreeString((char*) *(int*) self);

  /// <summary>
  /// The type word is set to 0 first, so that VariantCopy does not try to clear whatever the
  /// destination held before.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe ATL.CComVariant* AssignVariant(ATL.CComVariant* self, ATL.CComVariant* varSrc)
  {
    *(short*) self = (short) 0;
    int hresult = VariantCopy((tagVARIANT*) self, (tagVARIANT*) varSrc);
    // On failure, the type word becomes 10 and the failing code is stored at offset 8, and only
    // then is AtlThrow called. The object therefore holds a defined value even though an error is being
    // reported.
    if (hresult < 0)
    {
      *(short*) self = (short) 10;
      *(int*) ((System.IntPtr) self + 8) = hresult;
      AtlThrow(hresult);
    }
    return self;
  }

  /// <summary>
  /// Returns the result of VariantCopy as it is, with nothing raised.
  /// </summary>
  internal static unsafe int CopyVariantFrom(ATL.CComVariant* self, tagVARIANT* pSrc) => VariantCopy((tagVARIANT*) self, pSrc);

  /// <summary>
  /// Unlike AssignVariant, the destination is not reset before the copy. A failure is recorded and
  /// reported in the same way.
  /// </summary>
  internal static unsafe void SetVariantChecked(ATL.CComVariant* self, tagVARIANT* pSrc)
  {
    int hresult = VariantCopy((tagVARIANT*) self, pSrc);
    if (hresult >= 0)
      return;
    *(short*) self = (short) 10;
    *(int*) ((System.IntPtr) self + 8) = hresult;
    AtlThrow(hresult);
  }

  /// <summary>
  /// The handle is read before other is zeroed. If self and other are the same object, the handle
  /// therefore survives: it is read, the slot is zeroed, and then it is written back.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe ATL.CHandle* MoveHandle(ATL.CHandle* self, ATL.CHandle* other)
  {
    void* handle = (void*) *(int*) other;
    *(int*) other = 0;
    *(int*) self = (int) handle;
    return self;
  }

  /// <summary>
  /// Overwrites the handle slot without closing any handle already stored there.
  /// </summary>
  internal static unsafe void SetHandle(ATL.CHandle* self, void* handle) => *(int*) self = (int) handle;

  /// <summary>
  /// Gives the handle to the caller and leaves self empty, so self will no longer release it.
  /// </summary>
  internal static unsafe void* DetachHandle(ATL.CHandle* self)
  {
    int handle = *(int*) self;
    *(int*) self = 0;
    return (void*) handle;
  }

  internal static unsafe ATL.CAtlReleaseManagedClassFactories* IdentityReleaseFactories(
    ATL.CAtlReleaseManagedClassFactories* self)
  {
    return self;
  }

  /// <summary>
  /// Hands the address of AtExitCleanup to _atexit_m so that it runs at exit.
  /// </summary>
  internal static unsafe void RegisterAtexitCleanup() => _atexit_m((delegate*<void>) &AtExitCleanup);

  /// <summary>
  /// All three fields (key handle, the value at offset 4, transaction manager) are read before key
  /// is cleared, so a move onto the same object leaves it unchanged.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe ATL.CRegKey* MoveRegKey(ATL.CRegKey* self, ATL.CRegKey* key)
  {
    uint samWow64 = (uint) *(int*) ((System.IntPtr) key + 4);
    ATL.CAtlTransactionManager* transactionManager = (ATL.CAtlTransactionManager*) *(int*) ((System.IntPtr) key + 8);
    HKEY__* hkey = (HKEY__*) *(int*) key;
    *(int*) key = 0;
    *(int*) ((System.IntPtr) key + 4) = 0;
    *(int*) ((System.IntPtr) key + 8) = 0;
    *(int*) self = (int) hkey;
    *(int*) ((System.IntPtr) self + 4) = (int) samWow64;
    *(int*) ((System.IntPtr) self + 8) = (int) transactionManager;
    return self;
  }

  /// <summary>
  /// Returns the key handle and clears all three fields, so self no longer owns the key.
  /// </summary>
  internal static unsafe HKEY__* DetachRegKey(ATL.CRegKey* self)
  {
    int hkey = *(int*) self;
    *(int*) self = 0;
    *(int*) ((System.IntPtr) self + 4) = 0;
    *(int*) ((System.IntPtr) self + 8) = 0;
    return (HKEY__*) hkey;
  }

  /// <summary>
  /// Only the key handle is taken over. The fields at offsets 4 and 8 are reset to zero.
  /// </summary>
  internal static unsafe void AttachRegKey(ATL.CRegKey* self, HKEY__* hKey)
  {
    *(int*) self = (int) hKey;
    *(int*) ((System.IntPtr) self + 4) = 0;
    *(int*) ((System.IntPtr) self + 8) = 0;
  }

  /// <summary>
  /// A null pointer, or a first field other than 44, returns the same error code before anything is
  /// written. Otherwise the field at offset 28 is zeroed and the critical section at offset 4 is
  /// initialized.
  /// </summary>
  internal static unsafe int InitWinModule(ATL._ATL_WIN_MODULE70* pWinModule)
  {
    if (pWinModule == null)
      return -2147024809;
    if (*(int*) pWinModule != 44)
      return -2147024809;
    *(int*) ((System.IntPtr) pWinModule + 28) = 0;
    return InitCriticalSectionChecked((ATL.CComCriticalSection*) ((System.IntPtr) pWinModule + 4));
  }

  /// <summary>
  /// The subobject sits at offset 80. epv runs on it before CloseStream.
  /// </summary>
  internal static unsafe void DisposeSubobject(std.alo* self)
  {
    std.alo* stream = (std.alo*) ((System.IntPtr) self + 80);
    epv(stream);
    CloseStream((InputStream*) stream);
  }

  internal static unsafe ATL.alq* ResetLocatorHandle(ATL.alq* self)
  {
    *(int*) self = 0;
    return self;
  }

  internal static unsafe IWbemServices** CastToWbemServices(ATL.WbemServicesPtr* self) => (IWbemServices**) self;

  internal static unsafe IWbemServices* GetWbemServices(ATL.WbemServicesPtr* self) => (IWbemServices*) *(int*) self;

  internal static unsafe ATL.alp* ResetAlpHandle(ATL.alp* self)
  {
    *(int*) self = 0;
    return self;
  }

  internal static unsafe ATL.NoAddRefReleaseWbemLocator* GetNoAddRefWbemLocator(ATL.WbemLocatorPtr* self) => (ATL.NoAddRefReleaseWbemLocator*) *(int*) self;

  internal static unsafe IWbemLocator** CastToWbemLocator(ATL.WbemLocatorPtr* self) => (IWbemLocator**) self;

  /// <summary>
  /// A character can be put back only when there is a current position above the buffer base and
  /// one of three conditions holds: _Meta is -1, it matches the character just before the position,
  /// or bit 2 of the flags at offset 60 is clear.
  /// </summary>
  internal static unsafe int PutBackChar(std.StringStreamBuffer* self, int _Meta)
  {
    sbyte* current = GetBufferCurrent((StreamBuffer*) self);
    if (current != null && (uint) current > (uint) GetBufferBase((StreamBuffer*) self) && (-1 == _Meta || (sbyte) _Meta == current[-1] || (*(int*) ((System.IntPtr) self + 60) & 2) == 0))
    {
      // Steps back one position. For -1 nothing is written and 0 is returned, so success is never
      // confused with the -1 failure result.
      SetBufferOffset((StreamBuffer*) self, -1);
      if (-1 != _Meta)
        *GetBufferCurrent((StreamBuffer*) self) = (sbyte) _Meta;
      return _Meta == -1 ? 0 : _Meta;
    }
    return -1;
  }

  internal static unsafe ATL.NoAddRefReleaseEnumWbemClassObject* GetNoAddRefEnumWbemClassObject(ATL.EnumWbemClassObjectPtr* self) => (ATL.NoAddRefReleaseEnumWbemClassObject*) *(int*) self;

  internal static unsafe IEnumWbemClassObject** CastToEnumerator(ATL.EnumWbemClassObjectPtr* self) => (IEnumWbemClassObject**) self;

  internal static unsafe IEnumWbemClassObject* GetEnumeratorObject(ATL.EnumWbemClassObjectPtr* self) => (IEnumWbemClassObject*) *(int*) self;

  internal static unsafe IWbemClassObject** GetCurrentObjects(std.WbemObjectVector* self) => (IWbemClassObject**) *(int*) ((System.IntPtr) self + 4);

  internal static unsafe IWbemClassObject** GetFirstObject(std.WbemObjectVector* self) => (IWbemClassObject**) *(int*) self;

  internal static unsafe void SetObjects(std.WbemObjectVector* self, IWbemClassObject** _Val) => PushBackWbemObject(self, _Val);

  internal static unsafe void AssignObjects(std.WbemObjectVector* self, IWbemClassObject** objects) => PushBackWbemObject(self, objects);

  internal static unsafe void ReleaseObjects(std.WbemObjectVector* self) => DestroyWbemObjectVector(self);

  /// <summary>
  /// Uses the same three-pointer move as TakeBuffer. _Right is read field by field, then left
  /// empty.
  /// </summary>
  internal static unsafe std.WbemObjectVector* MoveObjects(std.WbemObjectVector* self, std.WbemObjectVector* _Right)
  {
    IWbemClassObject** endObjects = (IWbemClassObject**) *(int*) ((System.IntPtr) _Right + 8);
    *(int*) ((System.IntPtr) _Right + 8) = 0;
    IWbemClassObject** lastObjects = (IWbemClassObject**) *(int*) ((System.IntPtr) _Right + 4);
    *(int*) ((System.IntPtr) _Right + 4) = 0;
    IWbemClassObject** firstObjects = (IWbemClassObject**) *(int*) _Right;
    *(int*) _Right = 0;
    *(int*) self = (int) firstObjects;
    *(int*) ((System.IntPtr) self + 4) = (int) lastObjects;
    *(int*) ((System.IntPtr) self + 8) = (int) endObjects;
    return self;
  }

  internal static unsafe std.WbemObjectVector* ResetObjects(std.WbemObjectVector* self)
  {
    *(int*) self = 0;
    *(int*) ((System.IntPtr) self + 4) = 0;
    *(int*) ((System.IntPtr) self + 8) = 0;
    return self;
  }

  /// <summary>
  /// The count is read from offset 4 and elements are 2 bytes wide. An index below zero or at or
  /// above the count raises exception 3221225612 with flag 1 instead of returning a pointer.
  /// </summary>
  internal static unsafe ushort* GetElementPointer(ATL.SimpleUShortArray* self, int nIndex)
  {
    if (nIndex >= 0 && nIndex < *(int*) ((System.IntPtr) self + 4))
      return (ushort*) (nIndex * 2 + *(int*) self);
    RaiseSehException(3221225612U, 1U);
    return (ushort*) null;
  }

  /// <summary>
  /// The count and the field at offset 8 are reset even when no buffer was held, so the object
  /// always ends empty.
  /// </summary>
  internal static unsafe void ReleaseBuffer(ATL.SimpleUShortArray* self)
  {
    uint buffer = (uint) *(int*) self;
    if (buffer != 0U)
    {
      free((void*) buffer);
      *(int*) self = 0;
    }
    *(int*) ((System.IntPtr) self + 4) = 0;
    *(int*) ((System.IntPtr) self + 8) = 0;
  }

  internal static unsafe int GetBufferCount(ATL.SimpleUShortArray* self) => *(int*) ((System.IntPtr) self + 4);

  internal static unsafe ATL.SimpleUShortArray* InitBuffer(ATL.SimpleUShortArray* self)
  {
    *(int*) self = 0;
    *(int*) ((System.IntPtr) self + 4) = 0;
    *(int*) ((System.IntPtr) self + 8) = 0;
    return self;
  }

  /// <summary>
  /// The length is at offset 16 and counts characters. char* arithmetic scales it by 2, so base
  /// 0x3000 with length 3 gives 0x3006.
  /// </summary>
  internal static unsafe std.WideStringIterator* GetEndPointer(std.WideString* self, std.WideStringIterator* result)
  {
    char* ptr = (char*) self;
    if (8U <= *(uint*) ((System.IntPtr) self + 20))
      ptr = (char*) *(int*) self;
    *(int*) result = (int) (ptr + *(int*) ((System.IntPtr) self + 16));
    return result;
  }

  /// <summary>
  /// Uses the same offset-20 test as GetCharBuffer to choose between inline and separate storage.
  /// </summary>
  internal static unsafe std.WideStringIterator* GetBeginPointer(std.WideString* self, std.WideStringIterator* result)
  {
    char* ptr = (char*) self;
    if (8U <= *(uint*) ((System.IntPtr) self + 20))
      ptr = (char*) *(int*) self;
    *(int*) result = (int) ptr;
    return result;
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IsEmptyString(StringValue* self) => (byte) (*(int*) ((System.IntPtr) self + 16) == 0 ? 1 : 0) != (byte) 0;

  /// <summary>
  /// Only the position is stored. The container argument is ignored.
  /// </summary>
  internal static unsafe std.WideStringIterator* SetCursor(std.WideStringIterator* self, char* position, std._Container_base0* container)
  {
    *(int*) self = (int) position;
    return self;
  }

  /// <summary>
  /// The byte at offset 4 holds the sentry's status.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IsSentryOk(OutputStream.sentry* self) => (int) *((byte*) self + 4) != 0;

  internal static unsafe sbyte* IdentityCharPtr(sbyte* _Val) => _Val;

  /// <summary>
  /// Adds the 64-bit values at offsets 0 and 8.
  /// </summary>
  internal static unsafe long GetTotalSize(std.StreamPosition* self) => *(long*) ((System.IntPtr) self + 8) + *(long*) self;

  internal static unsafe ATL.WbemServicesPtr* ResetWbemServicesPtr(ATL.WbemServicesPtr* self)
  {
    *(int*) self = 0;
    return self;
  }

  internal static unsafe ATL.WbemLocatorPtr* ResetWbemLocatorPtr(ATL.WbemLocatorPtr* self)
  {
    *(int*) self = 0;
    return self;
  }

  /// <summary>
  /// As with SetCursor, only the character pointer is kept.
  /// </summary>
  internal static unsafe std.WideStringConstIterator* SetParsedPointer(std.WideStringConstIterator* self, char* _Parg, std._Container_base0* _Pstring)
  {
    *(int*) self = (int) _Parg;
    return self;
  }

  internal static unsafe std.WbemObjectAllocator* GetWbemObjectAllocator(std.WbemObjectVector* self) => (std.WbemObjectAllocator*) self;

  internal static int EndOfFile() => -1;

  /// <summary>
  /// Maps -1 to 0 and passes every other value through.
  /// </summary>
  internal static unsafe int ToCharOrEof(int* _Meta)
  {
    int meta = *_Meta;
    int result = meta == -1 ? 0 : meta;
    return result;
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool AreMetaEqual(int* _Left, int* _Right) => (byte) (*_Left == *_Right ? 1 : 0) != (byte) 0;

  /// <summary>
  /// Reading through a byte pointer keeps 0xFF as 255, so no character can equal -1, the value
  /// EndOfFile returns.
  /// </summary>
  internal static unsafe int ToUnsignedChar(sbyte* _Ch) => (int) *(byte*) _Ch;

  /// <summary>
  /// Truncates to the low 8 bits.
  /// </summary>
  internal static unsafe sbyte ToSignedChar(int* _Meta) => (sbyte) *_Meta;

  /// <summary>
  /// Each mode bit is tested on its own. A clear bit 1 gives 4, a clear bit 2 adds 2, bit 8 adds 8,
  /// and bit 4 adds 16. For example, mode 1 gives 2, mode 2 gives 4, and mode 3 gives 0.
  /// </summary>
  internal static int ConvertOpenMode(int _Mode)
  {
    int flags = 0;
    int readFlags = (_Mode & 1) != 0 ? flags : 4;
    int writeFlags = (_Mode & 2) == 0 ? readFlags | 2 : readFlags;
    int appendFlags = (_Mode & 8) == 0 ? writeFlags : writeFlags | 8;
    return (_Mode & 4) == 0 ? appendFlags : appendFlags | 16;
  }

  internal static unsafe std.WbemObjectAllocator* GetWbemObjectAllocatorFromPair(std.WbemObjectVectorPair* self) => (std.WbemObjectAllocator*) self;

  /// <summary>
  /// Counts 16-bit units before the first zero. An empty string returns 0, and "abc" returns 3,
  /// because char* subtraction counts characters, not bytes.
  /// </summary>
  internal static unsafe uint GetLength(char* _First)
  {
    char* ptr = _First;
    if (*(short*) _First != (short) 0)
    {
      do
      {
        ptr = (char*) ((System.IntPtr) ptr + 2);
      }
      while (*(short*) ptr != (short) 0);
    }
    return (uint) (int) (ptr - _First);
  }

  /// <summary>
  /// Like every overload below, this ignores the category name and returns self unchanged.
  /// </summary>
  internal static unsafe ATL.ana* ApplyCategory(ATL.ana* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.anc* ApplyCategory(ATL.anc* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.anf* ApplyCategory(ATL.anf* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.anh* ApplyCategory(ATL.anh* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.anj* ApplyCategory(ATL.anj* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.anl* ApplyCategory(ATL.anl* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.ann* ApplyCategory(ATL.ann* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.anp* ApplyCategory(ATL.anp* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.anr* ApplyCategory(ATL.anr* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.ant* ApplyCategory(ATL.ant* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.anv* ApplyCategory(ATL.anv* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.anx* ApplyCategory(ATL.anx* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.anz* ApplyCategory(ATL.anz* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.aob* ApplyCategory(ATL.aob* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.aod* ApplyCategory(ATL.aod* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.aof* ApplyCategory(ATL.aof* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.aoh* ApplyCategory(ATL.aoh* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.aoj* ApplyCategory(ATL.aoj* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.aol* ApplyCategory(ATL.aol* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.aon* ApplyCategory(ATL.aon* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.aop* ApplyCategory(ATL.aop* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.aor* ApplyCategory(ATL.aor* self, sbyte* pszCategoryName) => self;

  internal static unsafe ATL.aot* ApplyCategory(ATL.aot* self, sbyte* pszCategoryName) => self;

  internal static unsafe void ReleaseLocalBuffer(ATL.SimpleUShortArray* self) => ReleaseBuffer(self);

  internal static unsafe char* GetIteratorPointer(std.WideStringIterator* _It) => (char*) *(int*) _It;

  internal static unsafe StringValue* IdentityFp2(StringValue* _Arg) => _Arg;

  /// <summary>
  /// The comparison treats the addresses as unsigned, and equal addresses return _Left.
  /// </summary>
  internal static unsafe sbyte** SelectMaxPointer(sbyte** _Left, sbyte** _Right) => (uint) *(int*) _Left >= (uint) *(int*) _Right ? _Left : _Right;

  internal static unsafe std.StringStreamBuffer* IdentityStringStreamBuffer(std.StringStreamBuffer* _Val) => _Val;

  internal static unsafe IWbemClassObject** IdentityWbemPointer(IWbemClassObject** _Arg) => _Arg;

  internal static unsafe std.WbemObjectAllocator* IdentityWbemObjectAllocator(std.WbemObjectAllocator* _Arg) => _Arg;

  /// <summary>
  /// Stores the new pointer and returns the old one, as ExchangePointer does.
  /// </summary>
  internal static unsafe IWbemClassObject** ExchangeWbemPointer(IWbemClassObject*** _Val, void** _New_val)
  {
    int oldValue = *(int*) _Val;
    *(int*) _Val = *(int*) _New_val;
    return (IWbemClassObject**) oldValue;
  }

  internal static unsafe std.WbemObjectVectorPair* AssignWbemTriple(
    std.WbemObjectVectorPair* self,
    std._One_then_variadic_args_t tag,
    std.WbemObjectAllocator* _Val1,
    IWbemClassObject*** first,
    IWbemClassObject*** last,
    IWbemClassObject*** end)
  {
    *(int*) self = *(int*) first;
    *(int*) ((System.IntPtr) self + 4) = *(int*) last;
    *(int*) ((System.IntPtr) self + 8) = *(int*) end;
    return self;
  }

  /// <summary>
  /// Leaves all three pointers null.
  /// </summary>
  internal static unsafe std.WbemObjectVectorPair* ZeroInitVector(std.WbemObjectVectorPair* self, std._Zero_then_variadic_args_t tag)
  {
    *(int*) self = 0;
    *(int*) ((System.IntPtr) self + 4) = 0;
    *(int*) ((System.IntPtr) self + 8) = 0;
    return self;
  }

  internal static unsafe char* IdentityWCharPointer(char* _Ptr) => _Ptr;

  internal static unsafe sbyte* IdentitySBytePointer(sbyte* _Val) => _Val;

  internal static unsafe void NoOpWbemRange(IWbemClassObject** _First, IWbemClassObject** _Last, std.WbemObjectAllocator* _Al)
  {
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe std.WbemObjectAllocator* MoveAssignWbemObjectAllocator(std.WbemObjectAllocator* self, std.WbemObjectAllocator* other) => self;

  /// <summary>
  /// A zero word at offset 0 means no block is held, so byx is not called.
  /// </summary>
  internal static unsafe void ReleaseByteBlock(std.aow* self)
  {
    uint block = (uint) *(int*) self;
    if (block != 0U)
      byx(block);
  }

  internal static unsafe char* GetCharPointer(std.WideStringIterator* self) => (char*) *(int*) self;

  /// <summary>
  /// Stores first, last and end at offsets 0, 4 and 8, the same layout MoveObjects moves.
  /// </summary>
  internal static unsafe std.WbemObjectVectorVal* SetRangePointers(
    std.WbemObjectVectorVal* self,
    IWbemClassObject** _First,
    IWbemClassObject** _Last,
    IWbemClassObject** _End)
  {
    *(int*) self = (int) _First;
    *(int*) ((System.IntPtr) self + 4) = (int) _Last;
    *(int*) ((System.IntPtr) self + 8) = (int) _End;
    return self;
  }
}
