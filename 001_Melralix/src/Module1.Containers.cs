/*
 * Low-level helpers that treat native containers, nodes and settings structures as raw memory,
 * reading and writing fields at fixed byte offsets through pointers. Pointer fields sit 4 bytes
 * apart and are copied as int, so the layout assumes 4-byte pointers. Many container objects keep
 * a pointer at offset 0, read by the Get*Map helpers, and a buffer pointer at offset 4. The
 * Release*Buffer helpers pass that buffer pointer to DecrementSharedRefCount, and the move helpers
 * hand both words over by zeroing the source. Node allocators check counts against 32-bit byte
 * overflow before allocating, and tree and list heads are self-linked nodes. A few managed helpers
 * register TaskCompletionSource-backed fetch sources in concurrent dictionaries keyed by guid.
 */
using std;

internal partial class Module1
{
    /// <summary>
    /// Reads the pointer stored at offset 4 and passes it to DecrementSharedRefCount only when it
    /// is non-null. An object whose word at offset 4 is zero, as MoveAssignList leaves its source,
    /// is skipped. The other Release*Buffer helpers repeat this pattern for their own types.
    /// </summary>
    internal static unsafe void ReleaseVectorBuffer(std.ael* c)
    {
        var buffer = *(void**)((byte*)c + 4);
        if (buffer != null)
        {
            DecrementSharedRefCount(buffer);
        }
    }

    /// <summary>
    /// Counts elements from the gap between the end pointer at offset 4 and the begin pointer at
    /// offset 0, shifted right by 3 because each StringSlot takes 8 bytes. Example: begin 0x1000
    /// and end 0x1018 differ by 24 bytes, and 24 &gt;&gt; 3 gives 3 slots; equal pointers give 0.
    /// </summary>
    internal static unsafe uint GetVectorCount(std.StringSlotVector* c)
    {
        return (uint)((*(int*)((byte*)c + 4) - *(int*)c) >> 3);
    }

    /// <summary>
    /// The end pointer at offset 4 points one past the last slot, which matches the subtraction in
    /// GetVectorCount.
    /// </summary>
    internal static unsafe StringSlot* GetVectorEnd(std.StringSlotVector* c)
    {
        return *(StringSlot**)((byte*)c + 4);
    }

    /// <summary>
    /// The begin pointer sits at offset 0; walking from here up to GetVectorEnd visits
    /// GetVectorCount slots.
    /// </summary>
    internal static unsafe StringSlot* GetVectorBegin(std.StringSlotVector* c)
    {
        return *(StringSlot**)c;
    }

    internal static unsafe void ReleaseDequeBuffer(std.aek* c)
    {
        var buffer = *(void**)((byte*)c + 4);
        if (buffer != null)
        {
            DecrementSharedRefCount(buffer);
        }
    }

    /// <summary>
    /// Zeroes both 4-byte words, the same state MoveBufferPair leaves in its source, and returns c
    /// so calls can be chained.
    /// </summary>
    internal static unsafe DirectorySlot* ResetPair(DirectorySlot* c)
    {
        *(int*)c = 0;
        *(int*)((byte*)c + 4) = 0;

        return c;
    }

    /// <summary>
    /// Each Destroy helper below only casts and forwards; the cast keeps the address, so the
    /// wrapper and the node it is read as must start at the same place.
    /// </summary>
    internal static unsafe void DestroyTreeRef(std.aer* c)
    {
        dxo((std.afb*)c);
    }

    internal static unsafe void DestroyListRef(std.aep* c)
    {
        dxn((std.afa*)c);
    }

    internal static unsafe void DestroyNodeRef(std.aen* c)
    {
        dxm((std.aez*)c);
    }

    internal static unsafe void DestroyHeadNode(std.aez* c)
    {
        dxm(c);
    }

    internal static unsafe void DestroyListNode(std.afa* c)
    {
        dxn(c);
    }

    internal static unsafe void DestroyTreeNode(std.afb* c)
    {
        dxo(c);
    }

    internal static unsafe void ReleaseBufferC(std.afc* c)
    {
        var buffer = *(void**)((byte*)c + 4);
        if (buffer != null)
        {
            DecrementSharedRefCount(buffer);
        }
    }

    internal static unsafe void ReleaseBufferD(std.afd* c)
    {
        var buffer = *(void**)((byte*)c + 4);
        if (buffer != null)
        {
            DecrementSharedRefCount(buffer);
        }
    }

    internal static unsafe void ReleaseBufferE(std.afe* c)
    {
        var buffer = *(void**)((byte*)c + 4);
        if (buffer != null)
        {
            DecrementSharedRefCount(buffer);
        }
    }

    /// <summary>
    /// Offset 36 holds this object's link pointer; SetHeadLink, GetHeadLink, IsHeadSelfLinked,
    /// IsHeadNil and ClearHeadLink all read or write that one word.
    /// </summary>
    internal static unsafe void SetHeadLink(std.aez* c, std.aff* _Ptr)
    {
        *(std.aff**)((byte*)c + 36) = _Ptr;
    }

    internal static unsafe std.aff* GetHeadLink(std.aez* c)
    {
        return *(std.aff**)((byte*)c + 36);
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsHeadSelfLinked(std.aez* c)
    {
        // True when the link points back at the object itself. This is different from IsHeadNil:
        // after ClearHeadLink the object reports nil, not self-linked.
        return *(void**)((byte*)c + 36) == (void*)c;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsHeadNil(std.aez* c)
    {
        return *(void**)((byte*)c + 36) == null;
    }

    /// <summary>
    /// The list link also sits at offset 36, in the same position as the head link.
    /// </summary>
    internal static unsafe void SetListLink(std.afa* c, std.afg* _Ptr)
    {
        *(std.afg**)((byte*)c + 36) = _Ptr;
    }

    internal static unsafe std.afg* GetListLink(std.afa* c)
    {
        return *(std.afg**)((byte*)c + 36);
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsListSelfLinked(std.afa* c)
    {
        return *(void**)((byte*)c + 36) == (void*)c;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsListNil(std.afa* c)
    {
        return *(void**)((byte*)c + 36) == null;
    }

    /// <summary>
    /// The tree link sits at offset 36 as well, so the three link families share one offset.
    /// </summary>
    internal static unsafe void SetTreeLink(std.afb* c, std.afh* _Ptr)
    {
        *(std.afh**)((byte*)c + 36) = _Ptr;
    }

    internal static unsafe std.afh* GetTreeLink(std.afb* c)
    {
        return *(std.afh**)((byte*)c + 36);
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsTreeSelfLinked(std.afb* c)
    {
        return *(void**)((byte*)c + 36) == (void*)c;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsTreeNil(std.afb* c)
    {
        return *(void**)((byte*)c + 36) == null;
    }

    /// <summary>
    /// Creates a fetch source with a new TaskCompletionSource and tries to register it under guid.
    /// TryAdd is atomic, so when two callers use the same guid only one entry is stored. The other
    /// caller gets a console message naming function and still receives its new item, which is not
    /// in the dictionary, while the earlier entry stays in place.
    /// </summary>
    internal static CategoryFetchSource CreateBusinessCategorySource(string guid, System.Collections.Concurrent.ConcurrentDictionary<string, CategoryFetchSource> sources, string function)
    {
        var item = new global::CategoryFetchSource();
        item.completionSource = new global::System.Threading.Tasks.TaskCompletionSource<global::System.Collections.Generic.IEnumerable<Melralix.Models.Directory.IBusinessCategory>>();
        if (!sources.TryAdd(guid, item))
        {
            global::System.Console.WriteLine("Guid for " + function + " was already in use");
        }

        return item;
    }

    /// <summary>
    /// Same registration pattern as CreateBusinessCategorySource; only the result type of the
    /// completion source differs.
    /// </summary>
    internal static ItemFetchSource CreateDirectoryItemSource(string guid, System.Collections.Concurrent.ConcurrentDictionary<string, ItemFetchSource> sources, string function)
    {
        var item = new global::ItemFetchSource();
        item.completionSource = new global::System.Threading.Tasks.TaskCompletionSource<global::System.Collections.Generic.IEnumerable<Melralix.Models.Directory.IDirectoryItem>>();
        if (!sources.TryAdd(guid, item))
        {
            global::System.Console.WriteLine("Guid for " + function + " was already in use");
        }

        return item;
    }

    /// <summary>
    /// Same registration pattern again, here for business types; a duplicate guid still returns an
    /// item that is not stored.
    /// </summary>
    internal static TypeFetchSource CreateBusinessTypeSource(string guid, System.Collections.Concurrent.ConcurrentDictionary<string, TypeFetchSource> sources, string function)
    {
        var item = new global::TypeFetchSource();
        item.completionSource = new global::System.Threading.Tasks.TaskCompletionSource<global::System.Collections.Generic.IEnumerable<Melralix.Models.Directory.IBusinessType>>();
        if (!sources.TryAdd(guid, item))
        {
            global::System.Console.WriteLine("Guid for " + function + " was already in use");
        }

        return item;
    }

    /// <summary>
    /// Reads the first word as a pointer; every Get*Map helper here reads offset 0 of its object.
    /// </summary>
    internal static unsafe vpe.afi* GetDequeMap(std.aek* c)
    {
        return *(vpe.afi**)c;
    }

    internal static unsafe vpe.afj* GetListMap(std.ael* c)
    {
        return *(vpe.afj**)c;
    }

    /// <summary>
    /// Supplies the default-valued tag argument that ConstructStringTuple takes, builds the tuple
    /// in place at _This, and returns _This.
    /// </summary>
    internal static unsafe std.StringTuple* ConstructWithArgs(std.StringTuple* _This, StringValue* _This_arg, StringValue* argument)
    {
        var exactArgs = default(std._Exact_args_t);
        ConstructStringTuple(_This, exactArgs, _This_arg, argument);
        return _This;
    }

    internal static unsafe vpe.afk* GetSetMap(std.aem* c)
    {
        return *(vpe.afk**)c;
    }

    internal static unsafe std.xg* ForwardArg(std.xg* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies both words from _Right into c, then zeroes _Right so only c still holds them. Without
    /// the zeroing, both slots would carry the same two words.
    /// </summary>
    internal static unsafe void MoveBufferPair(DirectorySlot* c, DirectorySlot* _Right)
    {
        *(int*)c = *(int*)_Right;
        *(int*)((byte*)c + 4) = *(int*)((byte*)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
    }

    /// <summary>
    /// Writes a 4-byte zero at offset 36, which under 4-byte pointers makes IsHeadNil true
    /// afterwards.
    /// </summary>
    internal static unsafe std.aez* ClearHeadLink(std.aez* c)
    {
        *(int*)((byte*)c + 36) = 0;
        return c;
    }

    internal static unsafe std.afa* ClearListLink(std.afa* c)
    {
        *(int*)((byte*)c + 36) = 0;
        return c;
    }

    internal static unsafe std.afb* ClearTreeLink(std.afb* c)
    {
        *(int*)((byte*)c + 36) = 0;
        return c;
    }

    internal static unsafe vpe.afk* GetHashMap(std.afc* c)
    {
        return *(vpe.afk**)c;
    }

    internal static unsafe vpe.afj* GetVectorMap(std.afd* c)
    {
        return *(vpe.afj**)c;
    }

    internal static unsafe vpe.afi* GetTreeMap(std.afe* c)
    {
        return *(vpe.afi**)c;
    }

    /// <summary>
    /// Frees the 8-byte object only when _Dealloc is true; with false the call has no effect.
    /// </summary>
    internal static unsafe void FreeHeadNode(std.afl* c, [global::System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete(c, 8u);
        }
    }

    /// <summary>
    /// The payload starts after the first 4-byte word, at offset 4 of the 8-byte block that
    /// FreeHeadNode frees.
    /// </summary>
    internal static unsafe void* GetHeadStorage(std.afl* c)
    {
        return (byte*)c + 4;
    }

    internal static unsafe void FreeListNode(std.afm* c, [global::System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete(c, 8u);
        }
    }

    internal static unsafe void* GetListStorage(std.afm* c)
    {
        return (byte*)c + 4;
    }

    internal static unsafe void FreeTreeNode(std.afn* c, [global::System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete(c, 8u);
        }
    }

    internal static unsafe void* GetTreeStorage(std.afn* c)
    {
        return (byte*)c + 4;
    }

    /// <summary>
    /// The Forward* helpers return their argument unchanged and only carry the pointer type, so
    /// callers get back exactly the address they passed.
    /// </summary>
    internal static unsafe std.aek* ForwardDequeRef(std.aek* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ael* ForwardListRef(std.ael* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.aem* ForwardSetRef(std.aem* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.afh* ForwardTreeNodeRef(std.afh* c)
    {
        return c;
    }

    internal static unsafe std.afg* ForwardListNodeRef(std.afg* c)
    {
        return c;
    }

    internal static unsafe std.aff* ForwardHeadNodeRef(std.aff* c)
    {
        return c;
    }

    /// <summary>
    /// Same move pattern as MoveBufferPair, but it returns _This. If _This equals _Right, the final
    /// zeroing clears the only copy, so a self-move leaves the object with both words zero.
    /// </summary>
    internal static unsafe std.aem* MoveAssignSet(std.aem* _This, std.aem* _Right)
    {
        *(int*)_This = *(int*)_Right;
        *(int*)((byte*)_This + 4) = *(int*)((byte*)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        return _This;
    }

    /// <summary>
    /// After the move, ReleaseVectorBuffer on _Right finds zero at offset 4 and does nothing, so
    /// only _This still hands that buffer to DecrementSharedRefCount.
    /// </summary>
    internal static unsafe std.ael* MoveAssignList(std.ael* _This, std.ael* _Right)
    {
        *(int*)_This = *(int*)_Right;
        *(int*)((byte*)_This + 4) = *(int*)((byte*)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        return _This;
    }

    /// <summary>
    /// Moves both words and clears _Right, so ReleaseDequeBuffer skips the moved-from deque.
    /// </summary>
    internal static unsafe std.aek* MoveAssignDeque(std.aek* _This, std.aek* _Right)
    {
        *(int*)_This = *(int*)_Right;
        *(int*)((byte*)_This + 4) = *(int*)((byte*)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        return _This;
    }

    /// <summary>
    /// Sets both words to zero, the state that ReleaseBufferC passes over because its offset-4
    /// pointer is null.
    /// </summary>
    internal static unsafe std.afc* ResetBufferC(std.afc* _This)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        return _This;
    }

    internal static unsafe std.afd* ResetBufferD(std.afd* _This)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        return _This;
    }

    internal static unsafe std.afe* ResetBufferE(std.afe* _This)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        return _This;
    }

    internal static unsafe std.aem* ForwardSetArg(std.aem* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Moves the two words into c and clears _Right, so ReleaseBufferC on the moved-from object has
    /// nothing to release.
    /// </summary>
    internal static unsafe void MoveBufferC(std.afc* c, std.afc* _Right)
    {
        *(int*)c = *(int*)_Right;
        *(int*)((byte*)c + 4) = *(int*)((byte*)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
    }

    internal static unsafe std.ael* ForwardListArg(std.ael* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void MoveBufferD(std.afd* c, std.afd* _Right)
    {
        *(int*)c = *(int*)_Right;
        *(int*)((byte*)c + 4) = *(int*)((byte*)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
    }

    internal static unsafe std.aek* ForwardDequeArg(std.aek* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void MoveBufferE(std.afe* c, std.afe* _Right)
    {
        *(int*)c = *(int*)_Right;
        *(int*)((byte*)c + 4) = *(int*)((byte*)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
    }

    /// <summary>
    /// Placement form: nothing is allocated and neither size nor tag is read. _Where comes back as
    /// it was passed, and the caller constructs the object there.
    /// </summary>
    internal static unsafe void* PlacementNew(uint size, void* _Where, bq.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe void ResetIteratorBase(std._Iterator_base0* c, void* container)
    {
    }

    /// <summary>
    /// Finds the length of the null-terminated address by walking ptr to its zero byte, then
    /// assigns that many chars to the string at offset 0 of the server info. Example: "abc" leaves
    /// ptr 3 past address, so count is 3. The pointer difference is taken through int casts, which
    /// fits the 4-byte pointer layout.
    /// </summary>
    internal static unsafe void SetServerAddress(CstiServerInfo* c, sbyte* address)
    {
        var ptr = address;
        // The check before the do-while keeps an empty string from stepping past its terminator;
        // an empty string leaves count at 0.
        if (address[0] != 0)
        {
            do
            {
                ptr++;
            }
            while (ptr[0] != 0);
        }

        var count = (int)ptr - (int)address;
        AssignChars((StringValue*)c, address, (uint)count);
    }

    /// <summary>
    /// Uses the same length walk as SetServerAddress; the username string sits 24 bytes after the
    /// address string.
    /// </summary>
    internal static unsafe void SetServerUsername(CstiServerInfo* c, sbyte* username)
    {
        var ptr = username;
        if (username[0] != 0)
        {
            do
            {
                ptr++;
            }
            while (ptr[0] != 0);
        }

        var count = (int)ptr - (int)username;
        AssignChars((StringValue*)((byte*)c + 24), username, (uint)count);
    }

    /// <summary>
    /// The password string sits at offset 48, the third 24-byte string position after address and
    /// username.
    /// </summary>
    internal static unsafe void SetServerPassword(CstiServerInfo* c, sbyte* password)
    {
        var ptr = password;
        if (password[0] != 0)
        {
            do
            {
                ptr++;
            }
            while (ptr[0] != 0);
        }

        var count = (int)ptr - (int)password;
        AssignChars((StringValue*)((byte*)c + 48), password, (uint)count);
    }

    /// <summary>
    /// Writes the raw int at byte offset 696 with no range check, so zero or negative values are
    /// stored as given.
    /// </summary>
    internal static unsafe void SetMaxSendSpeed(SstiConferenceParams* c, int maxSendSpeed)
    {
        *(int*)((byte*)c + 696) = maxSendSpeed;
    }

    /// <summary>
    /// The receive speed sits right after the send speed, at offset 700.
    /// </summary>
    internal static unsafe void SetMaxRecvSpeed(SstiConferenceParams* c, int maxRecvSpeed)
    {
        *(int*)((byte*)c + 700) = maxRecvSpeed;
    }

    internal static unsafe SstiConferencePorts* ResetConferencePorts(SstiConferencePorts* _This)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        return _This;
    }

    /// <summary>
    /// Sets each of the six leading bytes to 1; bytes past offset 5 are left untouched.
    /// </summary>
    internal static unsafe SstiConferenceParams.MediaDirection* SetMediaDirectionDefaults(SstiConferenceParams.MediaDirection* _This)
    {
        *(sbyte*)_This = 1;
        *((sbyte*)_This + 1) = 1;
        *((sbyte*)_This + 2) = 1;
        *((sbyte*)_This + 3) = 1;
        *((sbyte*)_This + 4) = 1;
        *((sbyte*)_This + 5) = 1;
        return _This;
    }

    /// <summary>
    /// Sets the double at offset 0 to 100.0; nothing else in the structure is written.
    /// </summary>
    internal static unsafe SstiGeolocationUpdateLimitSettings* ResetGeolocationLimit(SstiGeolocationUpdateLimitSettings* _This)
    {
        *(double*)_This = 100.0;
        return _This;
    }

    /// <summary>
    /// Passes the same address both as the tree value and as the allocator view to EraseTreeHead.
    /// </summary>
    internal static unsafe void DestroyTreeContainer(std.TreeContainer* _This)
    {
        EraseTreeHead((std.TreeVal*)_This, (std.TreeNodeAllocator*)_This);
    }

    internal static unsafe void DestroyBucketVector(std.BucketVector* _This)
    {
        TidyBucketVector(_This);
    }

    internal static unsafe void DestroyList(std.StdList* _This)
    {
        TidyList(_This);
    }

    /// <summary>
    /// Zeroes both words first, then replaces offset 0 with a new self-linked head from
    /// AllocateTreeHead, while offset 4 stays zero. If the allocation throws, the object is left
    /// with both words zero.
    /// </summary>
    internal static unsafe std.TreeContainer* InitTreeContainer(std.TreeContainer* _This)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        *(std.TreeNode**)_This = AllocateTreeHead((std.TreeNodeAllocator*)_This);
        return _This;
    }

    internal static unsafe void DestroyTree(std.Tree* c)
    {
        EraseTreeHead((std.TreeVal*)c, (std.TreeNodeAllocator*)c);
    }

    /// <summary>
    /// Measures the C string with the same terminator walk as SetServerAddress and appends that
    /// many chars through AppendChars, returning its result.
    /// </summary>
    internal static unsafe StringValue* AppendCString(StringValue* _This, sbyte* _Ptr)
    {
        var ptr = _Ptr;
        if (_Ptr[0] != 0)
        {
            do
            {
                ptr++;
            }
            while (ptr[0] != 0);
        }

        var count = (int)ptr - (int)_Ptr;
        return AppendChars(_This, _Ptr, (uint)count);
    }

    /// <summary>
    /// Calls AssignChars rather than AppendChars, so the string's existing contents are replaced by
    /// the measured bytes.
    /// </summary>
    internal static unsafe StringValue* AppendCStringBytes(StringValue* _This, sbyte* _Ptr)
    {
        var ptr = _Ptr;
        if (_Ptr[0] != 0)
        {
            do
            {
                ptr++;
            }
            while (ptr[0] != 0);
        }

        var count = (int)ptr - (int)_Ptr;
        return AssignChars(_This, _Ptr, (uint)count);
    }

    internal static unsafe std.HashCompare* InitHashCompare(std.HashCompare* _This)
    {
        *(float*)_This = 0f;
        return _This;
    }

    /// <summary>
    /// The tree value view starts at the object's own address, so the cast returns the same
    /// pointer.
    /// </summary>
    internal static unsafe std.TreeVal* GetTreeVal(std.Tree* _This)
    {
        return (std.TreeVal*)_This;
    }

    internal static unsafe std.TreeNodeAllocator* GetTreeNodeAllocator(std.Tree* _This)
    {
        return (std.TreeNodeAllocator*)_This;
    }

    /// <summary>
    /// Same sequence as InitTreeContainer: zero both words, then store a new self-linked head at
    /// offset 0. _Parg is not read.
    /// </summary>
    internal static unsafe std.Tree* InitTree(std.Tree* _This, std.TreeKeyCompare* _Parg)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        *(std.TreeNode**)_This = AllocateTreeHead((std.TreeNodeAllocator*)_This);
        return _This;
    }

    internal static unsafe std.BucketAllocator* GetBucketAllocator(std.BucketVectorPair* _This)
    {
        return (std.BucketAllocator*)_This;
    }

    /// <summary>
    /// Counts 4-byte buckets as (end - begin) &gt;&gt; 2. Example: begin 0x2000 and end 0x2010 are
    /// 16 bytes apart, which gives 4 buckets.
    /// </summary>
    internal static unsafe uint GetBucketCount(std.BucketVector* _This)
    {
        return (uint)((*(int*)((byte*)_This + 4) - *(int*)_This) >> 2);
    }

    internal static unsafe float* FloatPointer(std.agm* _This)
    {
        return (float*)_This;
    }

    internal static unsafe std.ListNodeAllocator* GetListNodeAllocator(std.StdList* _This)
    {
        return (std.ListNodeAllocator*)_This;
    }

    /// <summary>
    /// Copies only the first word of the list, the head node pointer set by AllocateListHead, into
    /// the iterator.
    /// </summary>
    internal static unsafe std.ListIterator* CopyIteratorBase(std.StdList* _This, std.ListIterator* _Val)
    {
        *(int*)_Val = *(int*)_This;
        return _Val;
    }

    /// <summary>
    /// Zeroes both words, then AllocateListHead overwrites offset 0 with a self-linked head node;
    /// offset 4 stays zero.
    /// </summary>
    internal static unsafe std.StdList* InitList(std.StdList* _This, AllocatorTag* _Al)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        AllocateListHead(_This);
        return _This;
    }

    internal static unsafe std.TreeNodeAllocator* GetTreeNodeAllocatorFromPair(std.TreeAllocatorPair* _This)
    {
        return (std.TreeNodeAllocator*)_This;
    }

    /// <summary>
    /// Only stores a new head at offset 0; unlike InitTree, it does not zero offset 4 first.
    /// </summary>
    internal static unsafe void InitTreeHead(std.Tree* _This)
    {
        *(std.TreeNode**)_This = AllocateTreeHead((std.TreeNodeAllocator*)_This);
    }

    /// <summary>
    /// Stores node as the iterator's only word; list is not read.
    /// </summary>
    internal static unsafe std.ListIterator* InitListIterator(std.ListIterator* _This, std.ListNode* node, std.ListVal* list)
    {
        *(std.ListNode**)_This = node;
        return _This;
    }

    internal static unsafe std.ListUncheckedIterator* InitListUncheckedIterator(std.ListUncheckedIterator* _This, std.ListNode* _Pnode, std.ListVal* _Plist)
    {
        *(std.ListNode**)_This = _Pnode;
        return _This;
    }

    internal static unsafe std.ListUncheckedIterator* AllocateBuckets(std.BucketAllocator* _This, uint _Count)
    {
        if (_Count > 1073741823u)
        {
            ThrowBadArrayNewLength();
        }

        var bytes = _Count * 4;
        var memory = bytes >= 4096u ? AllocateLargeBlock(bytes) : bytes != 0u ? @new(bytes) : null;
        return (std.ListUncheckedIterator*)memory;
    }

    internal static unsafe std.ListNodeAllocator* GetListNodeAllocatorFromPair(std.ListAllocatorPair* _This)
    {
        return (std.ListNodeAllocator*)_This;
    }

    /// <summary>
    /// Allocates one list node and points both its link words, at offsets 0 and 4, back at itself,
    /// then stores it as the list's head at offset 0.
    /// </summary>
    internal static unsafe void AllocateListHead(std.StdList* _This)
    {
        var node = AllocateListNodes((std.ListNodeAllocator*)_This, 1u);
        *(std.ListNode**)node = node;
        *(std.ListNode**)((byte*)node + 4) = node;
        *(std.ListNode**)_This = node;
    }

    internal static unsafe float* GetMaxBucketSize(std.HashCompare* _This)
    {
        return (float*)_This;
    }

    internal static unsafe std.ListNode* AllocateListNodes(std.ListNodeAllocator* _This, uint _Count)
    {
        if (_Count > 134217727u)
        {
            ThrowBadArrayNewLength();
        }

        var bytes = _Count * 32;
        var memory = bytes >= 4096u ? AllocateLargeBlock(bytes) : bytes != 0u ? @new(bytes) : null;
        return (std.ListNode*)memory;
    }

    internal static unsafe void NoOpRangeCopy(std.ListUncheckedIterator* _First, std.ListUncheckedIterator* _Last)
    {
    }

    /// <summary>
    /// Zeroes offsets 0, 4 and 8, so GetBucketCount reads 0 on the new vector.
    /// </summary>
    internal static unsafe std.BucketVector* InitBucketVector(std.BucketVector* _This, AllocatorTag* _Al)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        *(int*)((byte*)_This + 8) = 0;
        return _This;
    }

    /// <summary>
    /// Frees 32 bytes, the size AllocateListNodes uses for one node.
    /// </summary>
    internal static unsafe void DeallocateListNode(std.ListNodeAllocator* _Al, std.ListNode* _Ptr)
    {
        delete(_Ptr, 32u);
    }

    /// <summary>
    /// Copies the float that value points to into the first field; the tag arguments are not read.
    /// </summary>
    internal static unsafe std.HasherPair* InitHasherPair(std.HasherPair* _This, std._Zero_then_variadic_args_t __unnamed000, std._Zero_then_variadic_args_t* _Rest, float* value)
    {
        *(float*)_This = *value;
        return _This;
    }

    internal static unsafe std.TreeVal* ForwardTreeBase(std.TreeVal* _Val)
    {
        return _Val;
    }

    internal static unsafe std.TreeComparePair* InitTreeComparePair(std.TreeComparePair* _This, std._One_then_variadic_args_t __unnamed000, std.TreeKeyCompare* _Val1, std._Zero_then_variadic_args_t* _Rest)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        return _This;
    }

    internal static unsafe std.ListUncheckedIterator* GetIteratorNode(std.ListUncheckedIterator** _It)
    {
        return *_It;
    }

    internal static unsafe std.ListAllocatorPair* InitListAllocatorPair(std.ListAllocatorPair* _This, std._One_then_variadic_args_t __unnamed000, AllocatorTag* _Val1)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        return _This;
    }

    /// <summary>
    /// Allocates one 64-byte node whose three links at offsets 0, 4 and 8 all point to itself, and
    /// sets bytes 12 and 13 to 1. EraseTree stops at any node whose byte 13 is nonzero, so this
    /// byte ends any erase walk that reaches the head.
    /// </summary>
    internal static unsafe std.TreeNode* AllocateTreeHead(std.TreeNodeAllocator* _This)
    {
        var ptr = AllocateTreeNodes(_This, 1u);
        *(std.TreeNode**)ptr = ptr;
        *(std.TreeNode**)((byte*)ptr + 4) = ptr;
        *(std.TreeNode**)((byte*)ptr + 8) = ptr;
        *((sbyte*)ptr + 12) = 1;
        *((sbyte*)ptr + 13) = 1;
        return ptr;
    }

    internal static unsafe void AssignNodePointer(std.ListNode** _Obj, std.ListNode** c)
    {
        *_Obj = *c;
    }

    /// <summary>
    /// Gives the byte size for list nodes, with the same overflow limit as AllocateListNodes but
    /// without allocating.
    /// </summary>
    internal static uint GetNodeBytes(uint _Count)
    {
        if (_Count > 134217727u)
        {
            ThrowBadArrayNewLength();
        }

        return _Count * 32;
    }

    /// <summary>
    /// Copies the pointer at offset 4 into offset 0 and returns it, so afterwards both words hold
    /// the same pointer.
    /// </summary>
    internal static unsafe std.ListUncheckedIterator* ReleaseBucketBackout(std.BucketBackout* _This)
    {
        var end = *(std.ListUncheckedIterator**)((byte*)_This + 4);
        *(std.ListUncheckedIterator**)_This = end;
        return end;
    }

    internal static unsafe void DestroyBucketBackout(std.BucketBackout* _This)
    {
    }

    /// <summary>
    /// Starts with both words equal to _Dest; ReleaseBucketBackout later copies the second word
    /// into the first.
    /// </summary>
    internal static unsafe std.BucketBackout* InitBucketBackout(std.BucketBackout* _This, std.ListUncheckedIterator* _Dest)
    {
        *(std.ListUncheckedIterator**)_This = _Dest;
        *(std.ListUncheckedIterator**)((byte*)_This + 4) = _Dest;
        return _This;
    }

    internal static unsafe std.ListVal* InitListVal(std.ListVal* _This)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        return _This;
    }

    internal static unsafe std.TreeNode* AllocateTreeNodes(std.TreeNodeAllocator* _This, uint _Count)
    {
        if (_Count > 67108863u)
        {
            ThrowBadArrayNewLength();
        }

        var bytes = _Count * 64;
        var memory = bytes >= 4096u ? AllocateLargeBlock(bytes) : bytes != 0u ? @new(bytes) : null;
        return (std.TreeNode*)memory;
    }

    internal static unsafe std.KeyEqualPair* InitKeyEqualPair(std.KeyEqualPair* _This, std._Zero_then_variadic_args_t __unnamed000, float* _Rest)
    {
        *(float*)_This = *_Rest;
        return _This;
    }

    internal static unsafe std.TreeAllocatorPair* InitTreeAllocatorPair(std.TreeAllocatorPair* _This, std._Zero_then_variadic_args_t tag)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        return _This;
    }

    internal static unsafe std.ListNodeAllocator* ForwardAllocBase(std.ListNodeAllocator* _This, AllocatorTag* allocator)
    {
        return _This;
    }

    /// <summary>
    /// For each node, first recurses into the subtree linked at offset 8, then moves to the link at
    /// offset 0 and hands the node it left to FreeTreeNodeValue. Both the loop and the recursion
    /// stop on a node whose byte 13 is nonzero, which AllocateTreeHead sets on the head, so passing
    /// the head itself frees nothing.
    /// </summary>
    internal static unsafe void EraseTree(std.TreeVal* _This, std.TreeNodeAllocator* _Al, std.TreeNode* _Rootnode)
    {
        if (*((byte*)_Rootnode + 13) == 0)
        {
            do
            {
                EraseTree(_This, _Al, *(std.TreeNode**)((byte*)_Rootnode + 8));
                // The node is saved and its offset-0 link read before it goes to
                // FreeTreeNodeValue, so nothing is read from it after that call.
                var node = _Rootnode;
                _Rootnode = *(std.TreeNode**)_Rootnode;
                FreeTreeNodeValue(_Al, node);
            }
            while (*((byte*)_Rootnode + 13) == 0);
        }
    }

    /// <summary>
    /// Frees 64 bytes, the size of one node from AllocateTreeNodes.
    /// </summary>
    internal static unsafe void DeallocateTreeNode(std.TreeNodeAllocator* _Al, std.TreeNode* _Ptr)
    {
        delete(_Ptr, 64u);
    }

    internal static unsafe AllocatorTag* ForwardNodeArg(AllocatorTag* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.BucketVectorPair* InitBucketVectorPair(std.BucketVectorPair* _This, std._One_then_variadic_args_t __unnamed000, AllocatorTag* _Val1)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        *(int*)((byte*)_This + 8) = 0;
        return _This;
    }

    internal static unsafe void NoOpNodeRef(std.ListNode** _Obj)
    {
    }

    internal static unsafe std._Zero_then_variadic_args_t* ForwardZeroArg(std._Zero_then_variadic_args_t* _Arg)
    {
        return _Arg;
    }

    internal static unsafe float* ForwardFloatArg(float* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.TreeKeyCompare* ForwardNodeBase(std.TreeKeyCompare* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void NoOpRangeList(std.ListUncheckedIterator** _First, std.ListUncheckedIterator** _Last)
    {
    }

    /// <summary>
    /// Copies the pointer value, not the node it points to.
    /// </summary>
    internal static unsafe void AssignSetHead(std.TreeNode** _Obj, std.TreeNode** c)
    {
        *_Obj = *c;
    }

    internal static unsafe std.ListNode** ForwardNodePointer(std.ListNode** _Val)
    {
        return _Val;
    }

    internal static unsafe void* NodePointerAddress(std.ListNode** _It)
    {
        return _It;
    }

    internal static unsafe std.ListNode** ForwardNodePointerArg(std.ListNode** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same 64-bytes-per-node limit and size as AllocateTreeNodes, returning only the byte count.
    /// </summary>
    internal static uint GetHashNodeBytes(uint _Count)
    {
        if (_Count > 67108863u)
        {
            ThrowBadArrayNewLength();
        }

        return _Count * 64;
    }

    internal static unsafe std.ahj* ResetVectorAlloc(std.ahj* _This)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        *(int*)((byte*)_This + 8) = 0;
        return _This;
    }

    internal static unsafe std.TreeVal* ResetBufferF(std.TreeVal* _This)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        return _This;
    }

    internal static unsafe std.TreeNodeAllocator* ForwardBufferBase(std.TreeNodeAllocator* _This)
    {
        return _This;
    }

    internal static unsafe std.BucketAllocator* ForwardAllocArg(std.BucketAllocator* _This, AllocatorTag* allocator)
    {
        return _This;
    }

    /// <summary>
    /// Stores *_New_val into *_Val and returns the previous value; *_New_val itself is left
    /// unchanged.
    /// </summary>
    internal static unsafe std.TreeNode* SwapNodePointer(std.TreeNode** _Val, std.TreeNode** _New_val)
    {
        var result = *_Val;
        *_Val = *_New_val;
        return result;
    }

    internal static unsafe void NoOpNodeHead(std.TreeNode** _Obj)
    {
    }

    internal static unsafe std.ListUncheckedIterator* ForwardListNodeArg(std.ListUncheckedIterator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.TreeNode** ForwardHeadPointer(std.TreeNode** _Val)
    {
        return _Val;
    }

    internal static unsafe void* HeadPointerAddress(std.TreeNode** _It)
    {
        return _It;
    }

    internal static unsafe std.TreeNode** ForwardHeadPointerArg(std.TreeNode** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ahl* ForwardHeadRef(std.ahl* _Val)
    {
        return _Val;
    }

    internal static unsafe std.ListUncheckedIterator* ForwardListNodeValue(std.ListUncheckedIterator* _Val)
    {
        return _Val;
    }

    internal static unsafe void* ListNodeAddress(std.ListUncheckedIterator* _It)
    {
        return _It;
    }

    internal static unsafe void* PlacementNew(uint size, void* _Where, ac.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe void* PlacementNew(uint size, void* _Where, bi.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Copies both words and then zeroes _Right, so the source no longer holds them.
    /// </summary>
    internal static unsafe CallBalanceRef* MoveAssignCallBalanceRef(CallBalanceRef* _This, CallBalanceRef* _Right)
    {
        *(int*)_This = *(int*)_Right;
        *(int*)((byte*)_This + 4) = *(int*)((byte*)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        return _This;
    }

    /// <summary>
    /// Same conditional release as ReleaseVectorBuffer; MoveAssignHy zeroes this offset on its
    /// source, so a moved-from object is skipped.
    /// </summary>
    internal static unsafe void ReleaseHeadBuffer(std.ahy* _This)
    {
        var buffer = *(void**)((byte*)_This + 4);
        if (buffer != null)
        {
            DecrementSharedRefCount(buffer);
        }
    }

    /// <summary>
    /// Zeroes both words, the state MoveBufferG leaves in its source.
    /// </summary>
    internal static unsafe BalanceSlot* ResetBufferG(BalanceSlot* _This)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        return _This;
    }

    internal static unsafe void DestroyPairNode(std.ahz* _This)
    {
        ege((std.aib*)_This);
    }

    internal static unsafe void DestroyPairRef(std.aib* _This)
    {
        ege(_This);
    }

    internal static unsafe void ReleasePairBuffer(std.aic* _This)
    {
        var buffer = *(void**)((byte*)_This + 4);
        if (buffer != null)
        {
            DecrementSharedRefCount(buffer);
        }
    }

    /// <summary>
    /// The pair link also sits at offset 36, like the head, list and tree links.
    /// </summary>
    internal static unsafe void SetPairLink(std.aib* c, std.aid* _Ptr)
    {
        *(std.aid**)((byte*)c + 36) = _Ptr;
    }

    internal static unsafe std.aid* GetPairLink(std.aib* _This)
    {
        return *(std.aid**)((byte*)_This + 36);
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsPairSelfLinked(std.aib* c)
    {
        return *(void**)((byte*)c + 36) == (void*)c;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsPairNil(std.aib* _This)
    {
        return *(void**)((byte*)_This + 36) == null;
    }

    /// <summary>
    /// Same guid registration as CreateBusinessCategorySource, but this completion source yields a
    /// single ICallBalanceItem rather than a sequence.
    /// </summary>
    internal static BalanceFetchSource CreateCallBalanceSource(string guid, System.Collections.Concurrent.ConcurrentDictionary<string, BalanceFetchSource> sources, string function)
    {
        var item = new global::BalanceFetchSource();
        item.completionSource = new global::System.Threading.Tasks.TaskCompletionSource<Melralix.Models.CallBalance.ICallBalanceItem>();
        if (!sources.TryAdd(guid, item))
        {
            global::System.Console.WriteLine("Guid for " + function + " was already in use");
        }

        return item;
    }

    internal static unsafe vpe.aie* GetCallBalanceMap(std.ahy* c)
    {
        return *(vpe.aie**)c;
    }

    internal static unsafe CallBalanceRef* ForwardCallBalanceRefArg(CallBalanceRef* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void MoveBufferG(BalanceSlot* c, BalanceSlot* _Right)
    {
        *(int*)c = *(int*)_Right;
        *(int*)((byte*)c + 4) = *(int*)((byte*)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
    }

    /// <summary>
    /// Writing zero at offset 36 makes IsPairNil true afterwards.
    /// </summary>
    internal static unsafe std.aib* ClearPairLink(std.aib* _This)
    {
        *(int*)((byte*)_This + 36) = 0;
        return _This;
    }

    internal static unsafe vpe.aie* GetPairMap(std.aic* _This)
    {
        return *(vpe.aie**)_This;
    }

    /// <summary>
    /// Frees the 8-byte pair object only when _Dealloc is true; its payload starts at offset 4, as
    /// PairStorage returns.
    /// </summary>
    internal static unsafe void FreePairNode(std.aif* c, [global::System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete(c, 8u);
        }
    }

    internal static unsafe void* PairStorage(std.aif* _This)
    {
        return (byte*)_This + 4;
    }

    internal static unsafe std.ahy* ForwardHyArg(std.ahy* _This)
    {
        return _This;
    }

    internal static unsafe std.aid* ForwardPairRef(std.aid* _This)
    {
        return _This;
    }

    /// <summary>
    /// Moves both words and clears _Right, so ReleaseHeadBuffer skips the moved-from object.
    /// </summary>
    internal static unsafe std.ahy* MoveAssignHy(std.ahy* _This, std.ahy* _Right)
    {
        *(int*)_This = *(int*)_Right;
        *(int*)((byte*)_This + 4) = *(int*)((byte*)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        return _This;
    }

    internal static unsafe std.aic* ResetBufferH(std.aic* _This)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        return _This;
    }

    internal static unsafe std.ahy* ForwardHyBase(std.ahy* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Moves both words and clears _Right, so ReleasePairBuffer sees null at offset 4 on the
    /// source.
    /// </summary>
    internal static unsafe void MoveBufferH(std.aic* c, std.aic* _Right)
    {
        *(int*)c = *(int*)_Right;
        *(int*)((byte*)c + 4) = *(int*)((byte*)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
    }

    internal static unsafe void* PlacementNew(uint size, void* _Where, l.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Same two-word move-and-clear as the other MoveAssign helpers, returning _This.
    /// </summary>
    internal static unsafe std.xl* MoveAssignXl(std.xl* _This, std.xl* _Right)
    {
        *(int*)_This = *(int*)_Right;
        *(int*)((byte*)_This + 4) = *(int*)((byte*)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        return _This;
    }

    /// <summary>
    /// Counts 8-byte elements as (end - begin) &gt;&gt; 3, with the end at offset 4 and the begin
    /// at offset 0, as GetSetEnd and GetSetBegin read them.
    /// </summary>
    internal static unsafe uint GetSetCount(std.aiv* _This)
    {
        return (uint)((*(int*)((byte*)_This + 4) - *(int*)_This) >> 3);
    }

    internal static unsafe std.xl* GetSetEnd(std.aiv* _This)
    {
        return *(std.xl**)((byte*)_This + 4);
    }

    internal static unsafe std.xl* GetSetBegin(std.aiv* _This)
    {
        return *(std.xl**)_This;
    }

    /// <summary>
    /// Conditional release of the offset-4 pointer, as in ReleaseVectorBuffer.
    /// </summary>
    internal static unsafe void ReleaseSetBuffer(std.ais* _This)
    {
        var buffer = *(void**)((byte*)_This + 4);
        if (buffer != null)
        {
            DecrementSharedRefCount(buffer);
        }
    }

    internal static unsafe MessageSlot* ResetBufferI(MessageSlot* _This)
    {
        *(int*)_This = 0;
        *(int*)((byte*)_This + 4) = 0;
        return _This;
    }

    internal static unsafe void DestroyIterNode(std.ait* _This)
    {
        ehy((std.aiw*)_This);
    }

    internal static unsafe void DestroyIterRef(std.aiw* _This)
    {
        ehy(_This);
    }

    internal static unsafe void ReleaseIterBuffer(std.aix* _This)
    {
        var buffer = *(void**)((byte*)_This + 4);
        if (buffer != null)
        {
            DecrementSharedRefCount(buffer);
        }
    }

    /// <summary>
    /// The iterator link sits at offset 36, in the same position as the other link helpers.
    /// </summary>
    internal static unsafe void SetIterLink(std.aiw* _This, std.aiy* _Ptr)
    {
        *(std.aiy**)((byte*)_This + 36) = _Ptr;
    }

    internal static unsafe std.aiy* GetIterLink(std.aiw* _This)
    {
        return *(std.aiy**)((byte*)_This + 36);
    }
}
