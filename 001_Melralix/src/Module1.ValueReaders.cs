internal partial class Module1
{
    internal static unsafe vpe.PhoneNumber* ReadPhoneNumber(std.SharedHandle* c)
    {
        return(vpe.PhoneNumber*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.Configuration* ReadConfiguration(std.NativeBuffer* c)
    {
        return(vpe.Configuration*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.IceServer* ReadIceServer(std.IceServerRef* c)
    {
        return(vpe.IceServer*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.Credential* ReadCredential(std.CredentialRef* c)
    {
        return(vpe.Credential*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.CallHistoryItem* ReadCallHistoryItem(std.CallHistoryRef* c)
    {
        return(vpe.CallHistoryItem*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.CallBalance* ReadCallBalance(std.CallBalanceRef* c)
    {
        return(vpe.CallBalance*)((nint)(*(int*)c));
    }

    internal static unsafe std.CredentialRef* ForwardCredentialRef(std.CredentialRef* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Transfers a two-word slot to c: both words, the object pointer and the control block, are
    /// copied, and then the source is zeroed so only c releases the reference later. Whatever c
    /// held before is overwritten without release, so c must be empty or already released.
    /// </summary>
    internal static unsafe void MoveHandleSlot(std.HandleSlot* c, std.HandleSlot* _Right)
    {
        *(int*)c = *(int*)_Right;

        *(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);

        *(int*)_Right = 0;

        *(int*)((nint)_Right + 4) = 0;
    }

    internal static unsafe std.SharedHandle* ForwardSharedHandle(std.SharedHandle* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same two-word transfer as MoveHandleSlot: the destination gets both words and the source is
    /// left as an empty slot.
    /// </summary>
    internal static unsafe void MovePhoneNumberSlot(std.PhoneNumberSlot* c, std.PhoneNumberSlot* _Right)
    {
        *(int*)c = *(int*)_Right;

        *(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);

        *(int*)_Right = 0;

        *(int*)((nint)_Right + 4) = 0;
    }

    internal static unsafe std.HandleRef* ForwardHandleRef(std.HandleRef* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Two-word transfer with the source zeroed afterwards; the destination's old contents are not
    /// released.
    /// </summary>
    internal static unsafe void MoveLocationSlot(std.LocationSlot* c, std.LocationSlot* _Right)
    {
        *(int*)c = *(int*)_Right;

        *(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);

        *(int*)_Right = 0;

        *(int*)((nint)_Right + 4) = 0;
    }

    internal static unsafe std.StringSlot* ForwardStringSlot(std.StringSlot* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Two-word transfer into c that leaves _Right empty, so the reference is not released twice.
    /// </summary>
    internal static unsafe void MoveCategorySlot(std.CategorySlot* c, std.CategorySlot* _Right)
    {
        *(int*)c = *(int*)_Right;

        *(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);

        *(int*)_Right = 0;

        *(int*)((nint)_Right + 4) = 0;
    }

    internal static unsafe std.HandleRefH* ForwardHandleRefH(std.HandleRefH* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Two-word transfer; after it, only c holds the object pointer and control block.
    /// </summary>
    internal static unsafe void MoveTypeSlot(std.TypeSlot* c, std.TypeSlot* _Right)
    {
        *(int*)c = *(int*)_Right;

        *(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);

        *(int*)_Right = 0;

        *(int*)((nint)_Right + 4) = 0;
    }

    internal static unsafe std.DataSlot* ForwardDataSlot(std.DataSlot* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Two-word transfer that empties _Right; nothing previously in c is released.
    /// </summary>
    internal static unsafe void MoveDataHandleSlot(std.DataHandleSlot* c, std.DataHandleSlot* _Right)
    {
        *(int*)c = *(int*)_Right;

        *(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);

        *(int*)_Right = 0;

        *(int*)((nint)_Right + 4) = 0;
    }

    internal static unsafe std.HandleVector* ForwardHandleVector(std.HandleVector* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Empty body, so calls to it change neither argument.
    /// </summary>
    internal static unsafe void NoOpAllocatorMove(std.AllocatorTag* _Left, std.AllocatorTag* _Right)
    {
    }

    /// <summary>
    /// Passes a default forward_iterator_tag along with the range to AssignStringVectorRange, which
    /// selects the overload for iterators that can be walked more than once.
    /// </summary>
    internal static unsafe void AssignStringRange(std.HandleVector* c, std.StringValue* _First, std.StringValue* _Last)
    {
        std.forward_iterator_tag __formal1 = default(std.forward_iterator_tag);

        AssignStringVectorRange(c, _First, _Last, __formal1);
    }

    /// <summary>
    /// The 32-bit word stored at _It is the address of the current element; it is returned without
    /// any copy.
    /// </summary>
    internal static unsafe std.StringValue* DerefStringIterator(std.StringValue** _It)
    {
        return(std.StringValue*)(*(int*)_It);
    }

    internal static unsafe std.StringValue* ForwardStringIterator(std.StringValue* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The vector's three words are first at offset 0, last at offset 4 and end of capacity at
    /// offset 8. The local named _Size actually holds the last pointer. When last differs from end,
    /// there is spare room and the element is built in place; otherwise the reallocating path gets
    /// that last pointer as the insertion point.
    /// </summary>
    internal static unsafe std.StringValue* EmplaceStringAtEnd(std.HandleVector* c, std.StringValue* _Newoff)
    {
        uint _Size = (uint)(*(int*)((nint)c + 4));

        if (_Size != (uint)(*(int*)((nint)c + 8)))
        {
            return EmplaceStringWithUnusedCapacity(c, _Newoff);
        }

        return EmplaceStringReallocate(c, _Size, _Newoff);
    }

    /// <summary>
    /// All three words are set to zero, which gives an empty vector with no buffer. The tag
    /// argument only selects this overload.
    /// </summary>
    internal static unsafe std.ZeroedPair* ConstructZeroedPair(std.ZeroedPair* c, std._Zero_then_variadic_args_t __unnamed000)
    {
        *(int*)c = 0;

        *(int*)((nint)c + 4) = 0;

        *(int*)((nint)c + 8) = 0;

        return c;
    }

    internal static unsafe std.SharedHandleVector* ForwardSharedHandleVector(std.SharedHandleVector* _Val)
    {
        return _Val;
    }

    internal static unsafe void NoOpAllocatorAssign(std.Allocator* _Left, std.Allocator* _Right)
    {
    }

    /// <summary>
    /// Forwards to InsertHandleRange with a forward_iterator_tag, so the range can be measured
    /// before anything is copied.
    /// </summary>
    internal static unsafe void AssignHandleRange(std.SharedHandleVector* c, std.SharedHandle* _First, std.SharedHandle* _Last)
    {
        std.forward_iterator_tag __formal1 = default(std.forward_iterator_tag);

        InsertHandleRange(c, _First, _Last, __formal1);
    }

    internal static unsafe std.SharedHandle* DerefHandleIterator(std.SharedHandle** _It)
    {
        return(std.SharedHandle*)(*(int*)_It);
    }

    internal static unsafe std.SharedHandle* ForwardHandleIterator(std.SharedHandle* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same choice as EmplaceStringAtEnd: the two paths are picked by comparing the last word at
    /// offset 4 with the end word at offset 8. If they are equal, the buffer is full and must be
    /// reallocated.
    /// </summary>
    internal static unsafe std.SharedHandle* EmplaceHandleAtEnd(std.SharedHandleVector* c, std.SharedHandle* _Newoff)
    {
        uint _Size = (uint)(*(int*)((nint)c + 4));

        if (_Size != (uint)(*(int*)((nint)c + 8)))
        {
            return EmplaceHandleSlot(c, _Newoff);
        }

        return EmplaceHandleReallocate(c, _Size, _Newoff);
    }

    /// <summary>
    /// Zeroes the first, last and end words, giving an empty handle vector that owns no buffer.
    /// </summary>
    internal static unsafe std.ZeroedVector* ConstructZeroedVector(std.ZeroedVector* c, std._Zero_then_variadic_args_t __unnamed000)
    {
        *(int*)c = 0;

        *(int*)((nint)c + 4) = 0;

        *(int*)((nint)c + 8) = 0;

        return c;
    }

    internal static unsafe std.PhysicalAddressRef* ForwardPhysicalAddressRef(std.PhysicalAddressRef* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Two-word transfer with the source cleared, like the other Move*Slot methods.
    /// </summary>
    internal static unsafe void MoveSlotXs(std.SlotXs* c, std.SlotXs* _Right)
    {
        *(int*)c = *(int*)_Right;

        *(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);

        *(int*)_Right = 0;

        *(int*)((nint)_Right + 4) = 0;
    }

    internal static unsafe std.NameRef* ForwardNameRef(std.NameRef* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void MoveNameSlot(std.NameSlot* c, std.NameSlot* _Right)
    {
        *(int*)c = *(int*)_Right;

        *(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);

        *(int*)_Right = 0;

        *(int*)((nint)_Right + 4) = 0;
    }

    internal static unsafe std.StringValue* ForwardStringValue(std.StringValue* _Val)
    {
        return _Val;
    }

    internal static unsafe void NoOpOperatorAssign(std.OperatorTag* _Left, std.OperatorTag* _Right)
    {
    }

    /// <summary>
    /// Each handle is 8 bytes: the object pointer, then the control-block pointer. The walk starts
    /// at _First+4 so it reads only control words, and it stops once the address just before the
    /// cursor equals _Last. Example: two handles at 100..116 visit 104 and 112, then 120-4 is 116
    /// and the loop ends. Object words are left as they are, and the memory is not freed.
    /// </summary>
    internal static unsafe void DestroyHandleRange(std.SharedHandle* _First, std.SharedHandle* _Last, std.Allocator* _Al)
    {
        if (_First != _Last)
        {
            std.SharedHandle* _Next = (std.SharedHandle*)((nint)_First + 4);

            do
            {
                uint _Rx = (uint)(*(int*)_Next);

                // A zero control word is an empty handle, so there is no count to release.
                if (_Rx != 0)
                {
                    DecrementSharedRefCount(_Rx);
                }

                _Next = (std.SharedHandle*)((nint)_Next + 8);
            }
            while ((nint)_Next - 4 != (nint)_Last);
        }
    }

    /// <summary>
    /// Swaps the two stored pointers through a temporary; no reference count changes.
    /// </summary>
    internal static unsafe void SwapDataPointers(vpe.Data** _Left, vpe.Data** _Right)
    {
        vpe.Data* _Tmp = (vpe.Data*)(*(int*)_Left);

        *(int*)_Left = *(int*)_Right;

        *(int*)_Right = (int)_Tmp;
    }

    /// <summary>
    /// Exchanges the control-block pointers only; the counts they point to stay as they are.
    /// </summary>
    internal static unsafe void SwapRefCountPointers(std._Ref_count_base** _Left, std._Ref_count_base** _Right)
    {
        std._Ref_count_base* _Tmp = (std._Ref_count_base*)(*(int*)_Left);

        *(int*)_Left = *(int*)_Right;

        *(int*)_Right = (int)_Tmp;
    }

    internal static unsafe void SwapPhysicalAddressPointers(vpe.PhysicalAddress** _Left, vpe.PhysicalAddress** _Right)
    {
        vpe.PhysicalAddress* _Tmp = (vpe.PhysicalAddress*)(*(int*)_Left);

        *(int*)_Left = *(int*)_Right;

        *(int*)_Right = (int)_Tmp;
    }

    internal static unsafe void SwapNamePointers(vpe.Name** _Left, vpe.Name** _Right)
    {
        vpe.Name* _Tmp = (vpe.Name*)(*(int*)_Left);

        *(int*)_Left = *(int*)_Right;

        *(int*)_Right = (int)_Tmp;
    }

    /// <summary>
    /// Both words are set to zero, which is the empty state that the release loops skip.
    /// </summary>
    internal static unsafe std.ContactRef* ZeroInitContactRef(std.ContactRef* c)
    {
        *(int*)c = 0;

        *(int*)((nint)c + 4) = 0;

        return c;
    }

    internal static unsafe std.SharedHandle* ZeroInitSharedHandle(std.SharedHandle* c)
    {
        *(int*)c = 0;

        *(int*)((nint)c + 4) = 0;

        return c;
    }

    /// <summary>
    /// Returns c without reading _Right.
    /// </summary>
    internal static unsafe std.Allocator* AssignAllocator(std.Allocator* c, std.Allocator* _Right)
    {
        return c;
    }

    /// <summary>
    /// The held Name starts at byte offset 12 of the holder; only that object is destroyed, and the
    /// holder's memory is left in place.
    /// </summary>
    internal static unsafe void DestroyNameHolder(std.NameHolder* c)
    {
        DestroyName((vpe.Name*)((nint)c + 12));
    }

    /// <summary>
    /// Destroys the Contact at byte offset 12 of the holder; see DestroyContactObject for what that
    /// releases.
    /// </summary>
    internal static unsafe void DestroyContactHolder(std.ContactHolder* c)
    {
        DestroyContactObject((vpe.Contact*)((nint)c + 12));
    }

    internal static unsafe void DestroyDataHolder(std.DataHolder* c)
    {
        DestroyData((vpe.Data*)((nint)c + 12));
    }

    internal static unsafe void DestroyPhysicalAddressHolder(std.PhysicalAddressHolder* c)
    {
        DestroyPhysicalAddress((vpe.PhysicalAddress*)((nint)c + 12));
    }

    /// <summary>
    /// Like the other Read* methods, it reads the first 32-bit word as the object's address and
    /// leaves the control word and count alone.
    /// </summary>
    internal static unsafe vpe.CallBalance* ReadBalanceSlot(std.BalanceSlot* c)
    {
        return(vpe.CallBalance*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.CallHistoryItem* ReadHistorySlot(std.HistorySlot* c)
    {
        return(vpe.CallHistoryItem*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.Credential* ReadCredentialSlot(std.HandleSlot* c)
    {
        return(vpe.Credential*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.IceServer* ReadIceServerSlot(std.IceServerSlot* c)
    {
        return(vpe.IceServer*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.Configuration* ReadConfigurationSlot(std.ConfigurationSlot* c)
    {
        return(vpe.Configuration*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.MessageItem* ReadMessageSlot(std.MessageSlot* c)
    {
        return(vpe.MessageItem*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.PhoneNumber* ReadPhoneNumberSlot(std.PhoneNumberSlot* c)
    {
        return(vpe.PhoneNumber*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.Contact* ReadContactSlot(std.ContactSlot* c)
    {
        return(vpe.Contact*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.BusinessDirectoryItem* ReadDirectorySlot(std.DirectorySlot* c)
    {
        return(vpe.BusinessDirectoryItem*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.BusinessLocation* ReadLocationSlot(std.LocationSlot* c)
    {
        return(vpe.BusinessLocation*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.BusinessCategory* ReadCategorySlot(std.CategorySlot* c)
    {
        return(vpe.BusinessCategory*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.BusinessType* ReadTypeSlot(std.TypeSlot* c)
    {
        return(vpe.BusinessType*)((nint)(*(int*)c));
    }

    /// <summary>
    /// Returns the Data pointer from the slot's first word; ownership stays with the slot.
    /// </summary>
    internal static unsafe vpe.Data* ReadDataSlot(std.DataHandleSlot* c)
    {
        return(vpe.Data*)((nint)(*(int*)c));
    }

    internal static unsafe std.AllocatorTag* ForwardAllocatorTag(std.AllocatorTag* c)
    {
        return c;
    }

    /// <summary>
    /// Sets the three words to zero, the empty state used for the vectors and buffers in this
    /// class.
    /// </summary>
    internal static unsafe std.ZeroedTriple* ZeroInitTriple(std.ZeroedTriple* c)
    {
        *(int*)c = 0;

        *(int*)((nint)c + 4) = 0;

        *(int*)((nint)c + 8) = 0;

        return c;
    }

    internal static unsafe std.Allocator* GetAllocator(std.Allocator* c)
    {
        return c;
    }

    internal static unsafe vpe.Name* ReadNameSlot(std.NameSlot* c)
    {
        return(vpe.Name*)((nint)(*(int*)c));
    }

    internal static unsafe vpe.PhysicalAddress* ForwardPhysicalAddress(vpe.PhysicalAddress* _Arg)
    {
        return _Arg;
    }

    internal static unsafe vpe.PhysicalAddress* ForwardPhysicalAddressValue(vpe.PhysicalAddress* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Stores the object pointer in word 0 and the control block in word 1 as given. The count is
    /// not incremented, so the caller hands over a reference it already holds.
    /// </summary>
    internal static unsafe void InitPhysicalAddressRef(std.PhysicalAddressRef* c, vpe.PhysicalAddress* _Px, std._Ref_count_base* _Rx)
    {
        *(int*)c = (int)_Px;

        *(int*)((nint)c + 4) = (int)_Rx;
    }

    internal static unsafe vpe.Data* ForwardData(vpe.Data* _Arg)
    {
        return _Arg;
    }

    internal static unsafe vpe.Data* ForwardDataValue(vpe.Data* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Fills the two words directly with no count change, as in InitPhysicalAddressRef.
    /// </summary>
    internal static unsafe void InitDataSlot(std.DataSlot* c, vpe.Data* _Px, std._Ref_count_base* _Rx)
    {
        *(int*)c = (int)_Px;

        *(int*)((nint)c + 4) = (int)_Rx;
    }

    internal static unsafe vpe.Contact* ForwardContact(vpe.Contact* _Arg)
    {
        return _Arg;
    }

    internal static unsafe vpe.Contact* ForwardContactValue(vpe.Contact* _Val)
    {
        return _Val;
    }

    internal static unsafe void InitContactRef(std.ContactRef* c, vpe.Contact* _Px, std._Ref_count_base* _Rx)
    {
        *(int*)c = (int)_Px;

        *(int*)((nint)c + 4) = (int)_Rx;
    }

    internal static unsafe vpe.Name* ForwardName(vpe.Name* _Arg)
    {
        return _Arg;
    }

    internal static unsafe vpe.Name* ForwardNameValue(vpe.Name* _Val)
    {
        return _Val;
    }

    internal static unsafe void InitNameRef(std.NameRef* c, vpe.Name* _Px, std._Ref_count_base* _Rx)
    {
        *(int*)c = (int)_Px;

        *(int*)((nint)c + 4) = (int)_Rx;
    }

    internal static unsafe vpe.PhoneNumber* ForwardPhoneNumber(vpe.PhoneNumber* _Arg)
    {
        return _Arg;
    }

    internal static unsafe vpe.PhoneNumber* ForwardPhoneNumberValue(vpe.PhoneNumber* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Sets the PhoneNumber handle's object and control words; the reference passed in becomes
    /// owned by c.
    /// </summary>
    internal static unsafe void InitPhoneNumberHandle(std.SharedHandle* c, vpe.PhoneNumber* _Px, std._Ref_count_base* _Rx)
    {
        *(int*)c = (int)_Px;

        *(int*)((nint)c + 4) = (int)_Rx;
    }

    /// <summary>
    /// Empty body; neither iterator is touched.
    /// </summary>
    internal static unsafe void NoOpStringRangeSwap(std.StringValue** _First, std.StringValue** _Last)
    {
    }

    internal static unsafe void NoOpHandleRangeSwap(std.SharedHandle** _First, std.SharedHandle** _Last)
    {
    }

    /// <summary>
    /// Replaces the vector's contents with copies of [_First, _Last). Call n the new size, s the
    /// old size and k the capacity. If n &gt; k, the vector is cleared, exactly n slots are
    /// reserved and every element is copy-constructed. If s &lt; n ≤ k, the s live slots are
    /// assigned and the rest are constructed after last. If n ≤ s, n slots are assigned and the
    /// surplus tail is released. Example: k=4, s=3, n=2 assigns two elements, releases slot 2 and
    /// sets last to first+16.
    /// </summary>
    internal static unsafe void InsertHandleRange(std.SharedHandleVector* c, std.SharedHandle* _First, std.SharedHandle* _Last, std.forward_iterator_tag __unnamed002)
    {
        int _First_ptr;

        // The byte distance shifted right by 3 gives the element count, because each handle takes
        // 8 bytes.
        uint _Newsize = (uint)(int)((nint)_Last - (nint)_First >> 3);

        _First_ptr = *(int*)c;

        // Capacity is end minus first, in 8-byte units.
        if (_Newsize > (uint)(*(int*)((nint)c + 8) - _First_ptr >> 3))
        {
            // After the clear and reserve, first points to a fresh block with last equal to first.
            // UninitializedCopyHandles constructs every element there, and its return value
            // becomes the new last.
            ClearAndReserveHandleVector(c, _Newsize);

            *(int*)((nint)c + 4) = (int)UninitializedCopyHandles(_First, _Last, (std.SharedHandle*)(*(int*)c), (std.Allocator*)c);
        }
        else
        {
            uint _Old_size;

            // Live size is last minus first; it chooses between extending past last and trimming
            // the tail.
            _Old_size = (uint)(*(int*)((nint)c + 4) - _First_ptr >> 3);

            if (_Newsize > _Old_size)
            {
                std.SharedHandle* _BoundTwo;

                std.SharedHandle* _Ptr2;

                std.SharedHandle* _Src2;

                // _BoundTwo splits the source. Elements before it are assigned onto the live
                // slots, and those from it onward are constructed into raw storage that starts at
                // the old last.
                _BoundTwo = (std.SharedHandle*)((int)(_Old_size * 8) + (nint)_First);

                _Ptr2 = (std.SharedHandle*)_First_ptr;

                _Src2 = _First;

                if (_First != _BoundTwo)
                {
                    do
                    {
                        AssignSharedHandle(_Ptr2, _Src2);

                        _Ptr2 = (std.SharedHandle*)((nint)_Ptr2 + 8);

                        _Src2 = (std.SharedHandle*)((nint)_Src2 + 8);
                    }
                    while (_Src2 != _BoundTwo);
                }

                *(int*)((nint)c + 4) = (int)UninitializedCopyHandles(_BoundTwo, _Last, (std.SharedHandle*)(*(int*)((nint)c + 4)), (std.Allocator*)c);
            }
            else
            {
                std.SharedHandle* _Newlast;

                std.SharedHandle* _Ptr2;

                std.SharedHandle* _Src;

                std.SharedHandle* _Oldlast;

                std.SharedHandle* _Ptr1;

                uint _Rx;

                // The new last is first + n*8; slots from there up to the old last become surplus.
                _Newlast = (std.SharedHandle*)((int)(_Newsize * 8) + (nint)_First_ptr);

                _Ptr2 = (std.SharedHandle*)_First_ptr;

                _Src = _First;

                if (_First != _Last)
                {
                    do
                    {
                        AssignSharedHandle(_Ptr2, _Src);

                        _Ptr2 = (std.SharedHandle*)((nint)_Ptr2 + 8);

                        _Src = (std.SharedHandle*)((nint)_Src + 8);
                    }
                    while (_Src != _Last);
                }

                // Last is read after the assignment loop; assignment does not move it, so it is
                // still the old end.
                _Oldlast = (std.SharedHandle*)(*(int*)((nint)c + 4));

                if (_Newlast != _Oldlast)
                {
                    // Starts at the control word of the first surplus slot and walks as
                    // DestroyHandleRange does. Only counts are released, and the buffer is kept
                    // for later reuse.
                    _Ptr1 = (std.SharedHandle*)((nint)_Newlast + 4);

                    do
                    {
                        _Rx = (uint)(*(int*)_Ptr1);

                        if (_Rx != 0)
                        {
                            DecrementSharedRefCount(_Rx);
                        }

                        _Ptr1 = (std.SharedHandle*)((nint)_Ptr1 + 8);
                    }
                    while ((nint)_Ptr1 - 4 != (nint)_Oldlast);
                }

                *(int*)((nint)c + 4) = (int)_Newlast;
            }
        }
    }

    /// <summary>
    /// Requires last != end of capacity, which EmplaceHandleAtEnd checks before calling. The two
    /// words of _Newoff are moved into the slot at last, the source is zeroed, last advances by 8,
    /// and the address of the new element is returned.
    /// </summary>
    internal static unsafe std.SharedHandle* EmplaceHandleSlot(std.SharedHandleVector* c, std.SharedHandle* _Newoff)
    {
        std.SharedHandle* _Oldlast;

        int _Mid;

        _Oldlast = (std.SharedHandle*)(*(int*)((nint)c + 4));

        *(int*)_Oldlast = 0;

        *(int*)((nint)_Oldlast + 4) = 0;

        *(int*)_Oldlast = *(int*)_Newoff;

        *(int*)((nint)_Oldlast + 4) = *(int*)((nint)_Newoff + 4);

        *(int*)_Newoff = 0;

        *(int*)((nint)_Newoff + 4) = 0;
        _Mid = *(int*)((nint)c + 4);

        *(int*)((nint)c + 4) = _Mid + 8;

        return(std.SharedHandle*)_Mid;
    }

    internal static unsafe std.Allocator* ForwardAllocatorArg(std.Allocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.SharedHandle* ForwardHandlePtr(std.SharedHandle* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Releases only the count in the control word at offset 4. The allocator argument is unused,
    /// and the handle's memory stays allocated.
    /// </summary>
    internal static unsafe void ReleaseHandleCount(std.Allocator* __unnamed000, std.SharedHandle* _Ptr)
    {
        uint _Rx = (uint)(*(int*)((nint)_Ptr + 4));

        if (_Rx != 0)
        {
            DecrementSharedRefCount(_Rx);
        }
    }

    internal static unsafe vpe.Data** ForwardDataPointer(vpe.Data** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std._Ref_count_base** ForwardRefCountPointer(std._Ref_count_base** _Arg)
    {
        return _Arg;
    }

    internal static unsafe vpe.PhysicalAddress** ForwardPhysicalAddressPointer(vpe.PhysicalAddress** _Arg)
    {
        return _Arg;
    }

    internal static unsafe vpe.Name** ForwardNamePointer(vpe.Name** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DestroyNameObject(vpe.Name* _Obj)
    {
        DestroyName(_Obj);
    }

    /// <summary>
    /// The Contact's control word is at byte offset 8. A nonzero one is released; nothing else in
    /// the object is touched.
    /// </summary>
    internal static unsafe void DestroyContactObject(vpe.Contact* _Obj)
    {
        uint _Rx = (uint)(*(int*)((nint)_Obj + 4 + 4));

        if (_Rx != 0)
        {
            DecrementSharedRefCount(_Rx);
        }
    }

    internal static unsafe void DestroyDataObject(vpe.Data* _Obj)
    {
        DestroyData(_Obj);
    }

    internal static unsafe void DestroyPhysicalAddressObject(vpe.PhysicalAddress* _Obj)
    {
        DestroyPhysicalAddress(_Obj);
    }

    /// <summary>
    /// Releases the handle's reference, then frees its 8-byte block only when bit 0 of A_0 is set.
    /// With A_0=1 the memory is freed; with A_0=0 the handle is destroyed in place and the memory
    /// left to the caller. c is returned in both cases.
    /// </summary>
    internal static unsafe void* DeleteHandleObject(std.SharedHandle* c, uint A_0)
    {
        uint _Rx = (uint)(*(int*)((nint)c + 4));

        if (_Rx != 0)
        {
            DecrementSharedRefCount(_Rx);
        }

        if ((A_0 & 1) != 0)
        {
            delete((void*)c, 8);
        }

        return(void*)c;
    }

    /// <summary>
    /// Same flag rule as DeleteHandleObject: DestroyName runs first, then the 120-byte block is
    /// freed only if bit 0 is set.
    /// </summary>
    internal static unsafe void* DeleteNameObject(vpe.Name* c, uint A_0)
    {
        DestroyName(c);

        if ((A_0 & 1) != 0)
        {
            delete((void*)c, 120);
        }

        return(void*)c;
    }

    /// <summary>
    /// Releases the control word at offset 8, then frees 12 bytes when bit 0 of A_0 is set.
    /// </summary>
    internal static unsafe void* DeleteContactObject(vpe.Contact* c, uint A_0)
    {
        uint _Rx = (uint)(*(int*)((nint)c + 4 + 4));

        if (_Rx != 0)
        {
            DecrementSharedRefCount(_Rx);
        }

        if ((A_0 & 1) != 0)
        {
            delete((void*)c, 12);
        }

        return(void*)c;
    }

    /// <summary>
    /// Destroys the Data contents, then frees 72 bytes only when bit 0 of A_0 is set.
    /// </summary>
    internal static unsafe void* DeleteDataObject(vpe.Data* c, uint A_0)
    {
        DestroyData(c);

        if ((A_0 & 1) != 0)
        {
            delete((void*)c, 72);
        }

        return(void*)c;
    }

    /// <summary>
    /// Same pattern as the Data case, with a 72-byte block.
    /// </summary>
    internal static unsafe void* DeletePhysicalAddressObject(vpe.PhysicalAddress* c, uint A_0)
    {
        DestroyPhysicalAddress(c);

        if ((A_0 & 1) != 0)
        {
            delete((void*)c, 72);
        }

        return(void*)c;
    }

    internal static unsafe void NoOpStringAssignRange(std.HandleVector* c, std.StringValue* A_0, std.StringValue* A_1)
    {
    }

    /// <summary>
    /// Capacity in 24-byte string elements is (end-first)/24, and growth adds half of it. Example:
    /// capacity 10 grows to 15, so a request for 12 yields 15 and a request for 20 yields 20. When
    /// adding half would pass 178956970, that cap is returned instead.
    /// </summary>
    internal static unsafe uint CalculateStringVectorGrowth(std.HandleVector* c, uint _Newsize)
    {
        uint _Size = (uint)((*(int*)((nint)c + 8) - *(int*)c) / 24);

        uint _Ap = _Size >> 1;

        // Comparing _Size with the cap minus the half avoids forming _Size+_Ap when that sum could
        // exceed the cap.
        if (_Size <= 178956970 - _Ap)
        {
            uint _Grow = _Ap + _Size;

            return _Grow >= _Newsize ? _Grow : _Newsize;
        }

        return 178956970;
    }

    internal static unsafe void NoOpHandleAssignRange(std.SharedHandleVector* c, std.SharedHandle* A_0, std.SharedHandle* A_1)
    {
    }

    /// <summary>
    /// Same rule for 8-byte handles, capped at 536870911. Capacity 6 grows to 9, so a request for 7
    /// yields 9 and a request for 12 yields 12.
    /// </summary>
    internal static unsafe uint CalculateHandleVectorGrowth(std.SharedHandleVector* c, uint _Newsize)
    {
        uint _Size = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 3);

        uint _Ap = _Size >> 1;

        if (_Size <= 536870911 - _Ap)
        {
            uint _Grow = _Ap + _Size;

            return _Grow >= _Newsize ? _Grow : _Newsize;
        }

        return 536870911;
    }

    internal static unsafe uint GetHandleVectorMaxSize(std.SharedHandleVector* c)
    {
        return 536870911;
    }

    internal static unsafe std.SharedHandle* AllocateHandleArray(std.Allocator* c, uint _Count)
    {
        if (_Count > 536870911)
        {
            ThrowBadArrayNewLength();
        }

        uint _Size = _Count * 8;

        return _Size >= 4096 ? (std.SharedHandle*)((nint)(AllocateLargeBlock(_Size))) : _Size != 0 ? (std.SharedHandle*)((nint)(@new(_Size))) : null;
    }

    /// <summary>
    /// Uses the first and end-of-capacity words, so the result is the number of 24-byte slots
    /// allocated, not the number in use.
    /// </summary>
    internal static unsafe uint GetStringVectorSize(std.HandleVector* c)
    {
        return (uint)((*(int*)((nint)c + 8) - *(int*)c) / 24);
    }

    /// <summary>
    /// Leaves the vector empty with the new capacity: first and last both point at the new block,
    /// and end is ptr + n*8. The old three words are overwritten without freeing anything here, so
    /// earlier contents must already be released.
    /// </summary>
    internal static unsafe void ReallocateHandleVector(std.SharedHandleVector* c, uint _Newcapacity)
    {
        std.SharedHandle* _Ptr = AllocateHandleArray((std.Allocator*)c, _Newcapacity);

        *(int*)c = (int)_Ptr;

        *(int*)((nint)c + 4) = (int)_Ptr;

        *(int*)((nint)c + 8) = (int)((int)_Newcapacity * 8 + (nint)_Ptr);
    }

    /// <summary>
    /// Like GetStringVectorSize, this divides end minus first, giving allocated 8-byte slots rather
    /// than the live count.
    /// </summary>
    internal static unsafe uint GetHandleVectorSize(std.SharedHandleVector* c)
    {
        return (uint)(*(int*)((nint)c + 8) - *(int*)c >> 3);
    }

    internal static unsafe uint GetAllocatorMaxSize(std.Allocator* A_0)
    {
        return 536870911;
    }

    internal static unsafe void CopyPhysicalAddressObject(vpe.PhysicalAddress* _Obj, vpe.PhysicalAddress* c)
    {
        ConstructPhysicalAddressCopy(_Obj, c);
    }

    internal static unsafe void CopyDataObject(vpe.Data* _Obj, vpe.Data* c)
    {
        ConstructDataCopy(_Obj, c);
    }

    internal static unsafe void CopyContactObject(vpe.Contact* _Obj, vpe.Contact* c)
    {
        ConstructContactCopy(_Obj, c);
    }

    internal static unsafe void CopyNameObject(vpe.Name* _Obj, vpe.Name* c)
    {
        ConstructNameCopy(_Obj, c);
    }

    internal static unsafe void CopyPhoneNumberObject(vpe.PhoneNumber* _Obj, vpe.PhoneNumber* c)
    {
        ConstructPhoneNumberCopy(_Obj, c);
    }

    /// <summary>
    /// Byte distance divided by the 24-byte element size; for example, 72 bytes apart gives 3.
    /// </summary>
    internal static unsafe int CountStringsBetween(std.StringValue* _First, std.StringValue* _Last)
    {
        return(int)(((nint)_Last - (nint)_First) / 24);
    }

    /// <summary>
    /// Moves _Off elements of 24 bytes from _First; a negative _Off moves backward.
    /// </summary>
    internal static unsafe std.StringValue* OffsetStringIterator(std.StringValue* _First, int _Off)
    {
        return(std.StringValue*)((nint)(_Off * 24 + (nint)_First));
    }

    /// <summary>
    /// Assigns element by element rather than constructing, so _Dest must already hold live
    /// strings. Returns one past the last slot written, or _Dest unchanged when the range is empty.
    /// </summary>
    internal static unsafe std.StringValue* CopyStringRange(std.StringValue* _First, std.StringValue* _Last, std.StringValue* _Dest)
    {
        if (_First != _Last)
        {
            do
            {
                AssignStringValue(_Dest, _First);

                _Dest = (std.StringValue*)((nint)_Dest + 24);

                _First = (std.StringValue*)((nint)_First + 24);
            }
            while (_First != _Last);
        }

        return _Dest;
    }

    /// <summary>
    /// Byte distance shifted right by 3; for example, 24 bytes apart gives 3 handles.
    /// </summary>
    internal static unsafe int CountHandlesBetween(std.SharedHandle* _First, std.SharedHandle* _Last)
    {
        return(int)((nint)_Last - (nint)_First >> 3);
    }

    internal static unsafe std.SharedHandle* DerefHandleIteratorValue(std.SharedHandle** _It)
    {
        return(std.SharedHandle*)(*(int*)_It);
    }

    internal static unsafe std.SharedHandle* OffsetHandleIterator(std.SharedHandle* _First, int _Off)
    {
        return(std.SharedHandle*)((nint)(_Off * 8 + (nint)_First));
    }

    /// <summary>
    /// Assignment copy through AssignSharedHandle onto live handles. The returned pointer marks the
    /// end of what was written.
    /// </summary>
    internal static unsafe std.SharedHandle* CopyHandleRange(std.SharedHandle* _First, std.SharedHandle* _Last, std.SharedHandle* _Dest)
    {
        if (_First != _Last)
        {
            do
            {
                AssignSharedHandle(_Dest, _First);

                _Dest = (std.SharedHandle*)((nint)_Dest + 8);

                _First = (std.SharedHandle*)((nint)_First + 8);
            }
            while (_First != _Last);
        }

        return _Dest;
    }

    /// <summary>
    /// Clears _Obj, copies both words from c, then empties c. The previous words of _Obj are
    /// dropped without release, so _Obj should be raw storage.
    /// </summary>
    internal static unsafe void MoveHandleInto(std.SharedHandle* _Obj, std.SharedHandle* c)
    {
        *(int*)_Obj = 0;

        *(int*)((nint)_Obj + 4) = 0;

        *(int*)_Obj = *(int*)c;

        *(int*)((nint)_Obj + 4) = *(int*)((nint)c + 4);

        *(int*)c = 0;

        *(int*)((nint)c + 4) = 0;
    }

    /// <summary>
    /// Same move as MoveHandleInto, into allocator-provided storage; the allocator argument is not
    /// read.
    /// </summary>
    internal static unsafe void MoveHandleIntoAllocated(std.Allocator* __unnamed000, std.SharedHandle* _Ptr, std.SharedHandle* c)
    {
        *(int*)_Ptr = 0;

        *(int*)((nint)_Ptr + 4) = 0;

        *(int*)_Ptr = *(int*)c;

        *(int*)((nint)_Ptr + 4) = *(int*)((nint)c + 4);

        *(int*)c = 0;

        *(int*)((nint)c + 4) = 0;
    }

    /// <summary>
    /// Checks the count against 536870911 through ThrowBadArrayNewLength, then returns the byte
    /// size; for example, 3 handles give 24.
    /// </summary>
    internal static uint ComputeHandleByteSize(uint _Count)
    {
        if (_Count > 536870911)
        {
            ThrowBadArrayNewLength();
        }

        return _Count << 3;
    }

    /// <summary>
    /// A HandleBuffer holds the start of the constructed range at offset 0, the current end at
    /// offset 4 and the allocator at offset 8. Copying the end into the start empties the range, so
    /// a later DestroyHandleBuffer releases nothing; the new start is returned.
    /// </summary>
    internal static unsafe std.SharedHandle* ReturnHandleBufferEnd(std.HandleBuffer* c)
    {
        return(std.SharedHandle*)(*(int*)c = (int)((nint)(*(int*)((nint)c + 4))));
    }

    /// <summary>
    /// Releases the control word of each handle in [start, end) and frees no memory. When start
    /// equals end, as after ReturnHandleBufferEnd, the loop does not run.
    /// </summary>
    internal static unsafe void DestroyHandleBuffer(std.HandleBuffer* c)
    {
        std.SharedHandle* _Ptr;

        uint _Rx;

        std.SharedHandle* _Dest = (std.SharedHandle*)(*(int*)((nint)c + 4));

        _Ptr = (std.SharedHandle*)(*(int*)c);

        if (_Ptr != _Dest)
        {
            do
            {
                _Rx = (uint)(*(int*)((nint)_Ptr + 4));

                if (_Rx != 0)
                {
                    DecrementSharedRefCount(_Rx);
                }

                _Ptr = (std.SharedHandle*)((nint)_Ptr + 8);
            }
            while (_Ptr != _Dest);
        }
    }

    /// <summary>
    /// Start and end both begin at _Dest, so the buffer owns nothing until AppendHandle advances
    /// end.
    /// </summary>
    internal static unsafe std.HandleBuffer* InitHandleBuffer(std.HandleBuffer* c, std.SharedHandle* _Dest, std.Allocator* _Al_)
    {
        *(int*)c = (int)_Dest;

        *(int*)((nint)c + 4) = (int)_Dest;

        *(int*)((nint)c + 8) = (int)((std.Allocator*)((nint)_Al_));

        return c;
    }

    /// <summary>
    /// Starts from three zero words, then builds the copy with ConstructHandleVectorRange. It
    /// passes the element count ((last-first)&gt;&gt;3) and treats _Right's first and last words as
    /// the source iterators.
    /// </summary>
    internal static unsafe std.SharedHandleVector* CopyHandleVector(std.SharedHandleVector* c, std.SharedHandleVector* _Right)
    {
        *(int*)c = 0;

        *(int*)((nint)c + 4) = 0;

        *(int*)((nint)c + 8) = 0;
        std.SharedHandleVector* _Val = (std.SharedHandleVector*)((nint)_Right + 4);

        ConstructHandleVectorRange(c, (uint)(*(int*)_Val - *(int*)_Right >> 3), (std.SharedHandle**)_Right, (std.SharedHandle**)_Val);

        return c;
    }

    /// <summary>
    /// StringValue is read as length at offset 16 and capacity at offset 20. With a capacity of 16
    /// or more, the characters sit behind the pointer in the first word; otherwise they are stored
    /// inline from offset 0. Self-assignment is skipped, and c is returned either way.
    /// </summary>
    internal static unsafe std.StringValue* AssignStringValue(std.StringValue* c, std.StringValue* _Right)
    {
        if (c != _Right)
        {
            sbyte* _Source = (sbyte*)_Right;

            if (16 <= (uint)(*(int*)((nint)_Right + 20)))
            {
                _Source = (sbyte*)(*(int*)_Right);
            }

            AssignChars(c, _Source, (uint)(*(int*)((nint)_Right + 16)));
        }

        return c;
    }

    /// <summary>
    /// Swaps both words, so each handle ends up with the other's object and control block; no count
    /// changes.
    /// </summary>
    internal static unsafe void SwapSharedHandles(std.SharedHandle* c, std.SharedHandle* _Other)
    {
        std._Ref_count_base* _Tmp;

        vpe.PhoneNumber* _Tmp2 = (vpe.PhoneNumber*)(*(int*)c);

        *(int*)c = *(int*)_Other;

        *(int*)_Other = (int)((vpe.PhoneNumber*)((nint)_Tmp2));
        _Tmp = (std._Ref_count_base*)(*(int*)((nint)c + 4));

        *(int*)((nint)c + 4) = *(int*)((nint)_Other + 4);

        *(int*)((nint)_Other + 4) = (int)((std._Ref_count_base*)((nint)(_Tmp)));
    }

    internal static unsafe std.Allocator* ForwardAllocatorPair(std.Allocator* c, std.Allocator* _Al)
    {
        return c;
    }

    /// <summary>
    /// Same two-word exchange as SwapSharedHandles, for PhoneNumber slots.
    /// </summary>
    internal static unsafe void SwapPhoneNumberSlots(std.PhoneNumberSlot* c, std.PhoneNumberSlot* _Right)
    {
        std._Ref_count_base* _Tmp;

        vpe.PhoneNumber* _Tmp2 = (vpe.PhoneNumber*)(*(int*)c);

        *(int*)c = *(int*)_Right;

        *(int*)_Right = (int)((vpe.PhoneNumber*)((nint)_Tmp2));
        _Tmp = (std._Ref_count_base*)(*(int*)((nint)c + 4));

        *(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);

        *(int*)((nint)_Right + 4) = (int)((std._Ref_count_base*)((nint)(_Tmp)));
    }

    internal static unsafe void* ToVoidPhysicalAddress(vpe.PhysicalAddress* _It)
    {
        return(void*)_It;
    }

    internal static unsafe void* ToVoidData(vpe.Data* _It)
    {
        return(void*)_It;
    }

    internal static unsafe void* ToVoidContact(vpe.Contact* _It)
    {
        return(void*)_It;
    }

    internal static unsafe void* ToVoidName(vpe.Name* _It)
    {
        return(void*)_It;
    }

    internal static unsafe void* ToVoidPhoneNumber(vpe.PhoneNumber* _It)
    {
        return(void*)_It;
    }

    /// <summary>
    /// Advances the stored address by _Off*24 bytes; for example, _Off=2 adds 48.
    /// </summary>
    internal static unsafe void AdvanceStringIterator(std.StringValue** _Where, int _Off)
    {
        *(int*)_Where = *(int*)_Where + _Off * 24;
    }

    /// <summary>
    /// Shifting left by 3 multiplies by the 8-byte handle size, so _Off=2 adds 16.
    /// </summary>
    internal static unsafe void AdvanceHandleIterator(std.SharedHandle** _Where, int _Off)
    {
        *(int*)_Where = *(int*)_Where + (_Off << 3);
    }

    internal static unsafe std.SharedHandle* ForwardHandleValue(std.SharedHandle* _Val)
    {
        return _Val;
    }

    internal static unsafe void* ToVoidHandle(std.SharedHandle* _It)
    {
        return(void*)_It;
    }

    /// <summary>
    /// Moves _Obj into the slot at the buffer's end, zeroes _Obj, and advances end by 8. No
    /// capacity check is made, so the caller must make sure the slot exists.
    /// </summary>
    internal static unsafe void AppendHandle(std.HandleBuffer* c, std.SharedHandle* _Obj)
    {
        std.SharedHandle* _Dest = (std.SharedHandle*)(*(int*)((nint)c + 4));

        *(int*)_Dest = 0;

        *(int*)((nint)_Dest + 4) = 0;

        *(int*)_Dest = *(int*)_Obj;

        *(int*)((nint)_Dest + 4) = *(int*)((nint)_Obj + 4);

        *(int*)_Obj = 0;

        *(int*)((nint)_Obj + 4) = 0;

        *(int*)((nint)c + 4) = *(int*)((nint)c + 4) + 8;
    }

    /// <summary>
    /// The allocator argument is ignored; all three words are zeroed, as in ConstructZeroedVector.
    /// </summary>
    internal static unsafe std.ZeroedVector* ConstructOneVariadic(std.ZeroedVector* c, std._One_then_variadic_args_t __unnamed000, std.Allocator* _Val1)
    {
        *(int*)c = 0;

        *(int*)((nint)c + 4) = 0;

        *(int*)((nint)c + 8) = 0;

        return c;
    }

    internal static unsafe std.StringValue* ForwardStringPointer(std.StringValue* _Val)
    {
        return _Val;
    }

    internal static unsafe void NoOpOperatorCopy(std.OperatorTag* _Left, std.OperatorTag* _Right)
    {
    }

    internal static unsafe void SwapPhoneNumberPointers(vpe.PhoneNumber** _Left, vpe.PhoneNumber** _Right)
    {
        vpe.PhoneNumber* _Tmp = (vpe.PhoneNumber*)(*(int*)_Left);

        *(int*)_Left = *(int*)_Right;

        *(int*)_Right = (int)_Tmp;
    }

    /// <summary>
    /// The holder's single word is the value passed to den, but only when it is nonzero.
    /// </summary>
    internal static unsafe void ReleaseHandleHolder(std.HandleHolder* c)
    {
        uint _Rx = (uint)(*(int*)c);

        if (_Rx != 0)
        {
            den(_Rx);
        }
    }

    /// <summary>
    /// Calls ThrowHandleVectorTooLong above the cap, then reallocates. As ReallocateHandleVector
    /// shows, this leaves the vector empty with the new capacity.
    /// </summary>
    internal static unsafe void ReserveHandleVector(std.SharedHandleVector* c, uint _Newcapacity)
    {
        if (_Newcapacity > 536870911)
        {
            ThrowHandleVectorTooLong();
        }

        ReallocateHandleVector(c, _Newcapacity);
    }

    internal static unsafe std.SharedHandle* ForwardHandleArg(std.SharedHandle* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.SharedHandle** ForwardHandleIteratorPointer(std.SharedHandle** _Arg)
    {
        return _Arg;
    }

    internal static unsafe vpe.PhoneNumber** ForwardPhoneNumberPointer(vpe.PhoneNumber** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns _Where unchanged; the size and the tag are ignored, as in the other PlacementNew
    /// overloads.
    /// </summary>
    internal static unsafe void* PlacementNew(uint __unnamed000, void* _Where, bj.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void* PlacementNew(uint __unnamed000, void* _Where, az.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void* PlacementNew(uint __unnamed000, void* _Where, r.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void* PlacementNew(uint __unnamed000, void* _Where, n.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void* PlacementNew(uint __unnamed000, void* _Where, m.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void* PlacementNew(uint __unnamed000, void* _Where, bo.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// Compares the 16 bytes in order. _Rev is rguid1 minus rguid2, so adding it to the advancing
    /// rguid2 cursor reads the matching byte of rguid1. A greater byte in rguid1 returns 0 at once,
    /// and a smaller one ends the loop and returns 0. Only when all 16 match does _Bytes reach 1
    /// and return 1. Example: GUIDs that differ only at byte 5 return 0 after comparing bytes 0
    /// through 5.
    /// </summary>
    internal static unsafe int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        uint _Bytes;

        _GUID* _TmpGuid2;

        byte _Tmp1;

        byte _Tmp2;

        _Bytes = 16;

        _TmpGuid2 = rguid2;

        _Tmp1 = *(byte*)rguid1;

        _Tmp2 = *(byte*)rguid2;

        if (_Tmp1 >= _Tmp2)
        {
            int _Rev = (int)((nint)rguid1 - (nint)rguid2);

            do
            {
                if (_Tmp1 > _Tmp2)
                {
                    return 0;
                }

                if (_Bytes == 1)
                {
                    return 1;
                }

                _Bytes = _Bytes - 1;

                _TmpGuid2 = (_GUID*)((nint)_TmpGuid2 + 1);

                _Tmp1 = *(byte*)(_Rev + (nint)_TmpGuid2);

                _Tmp2 = *(byte*)_TmpGuid2;
            }
            while (_Tmp1 >= _Tmp2);
        }

        return 0;
    }

    /// <summary>
    /// Turns the int result of IsEqualGUID into a bool, marshaled as one byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool GuidsMatch(_GUID* guidOne, _GUID* guidOther)
    {
        int _Unvisited;

        _Unvisited = (int)IsEqualGUID(guidOne, guidOther) != 0 ? 1 : 0;

        return _Unvisited != 0;
    }

    internal static unsafe IMediaBuffer* ForwardMediaBuffer(IMediaBuffer* c)
    {
        return c;
    }

    internal static unsafe IUnknown* ForwardUnknown(IUnknown* c)
    {
        return c;
    }

    internal static unsafe IMFMediaBuffer* ForwardMfMediaBuffer(IMFMediaBuffer* c)
    {
        return c;
    }

    /// <summary>
    /// Runs DestroyCameraMediaBuffer, then frees the 28-byte block only when bit 0 of A_0 is set; c
    /// is returned either way.
    /// </summary>
    internal static unsafe void* DeleteCameraMediaBuffer(CameraMediaBuffer* c, uint A_0)
    {
        DestroyCameraMediaBuffer(c);

        if ((A_0 & 1) != 0)
        {
            delete((void*)c, 28);
        }

        return(void*)c;
    }

    /// <summary>
    /// The maximum length is at byte offset 8 and the current length at offset 20. A length equal
    /// to the maximum is accepted. A larger one returns the negative error code and leaves the
    /// current length as it was. Example: with a maximum of 100, 100 is stored and 101 is rejected.
    /// </summary>
    internal static unsafe int SetCameraBufferLength(CameraMediaBuffer* c, uint cbLength)
    {
        if (cbLength > (uint)(*(int*)((nint)c + 8)))
        {
            return -2147024809;
        }

        *(int*)((nint)c + 20) = (int)cbLength;

        return 0;
    }

    /// <summary>
    /// A null out pointer returns a different negative error code and writes nothing. Otherwise the
    /// maximum length is copied from offset 8, and 0 is returned.
    /// </summary>
    internal static unsafe int GetCameraBufferMaxLength(CameraMediaBuffer* c, uint* pcbMaxLength)
    {
        if (pcbMaxLength == null)
        {
            return -2147467261;
        }

        *(int*)pcbMaxLength = *(int*)((nint)c + 8);

        return 0;
    }
}
