internal partial class Module1
{
	/// <summary>
	/// Returns _Where unchanged and ignores the size and tag arguments, so the object is built in
	/// memory the caller already owns.
	/// </summary>
	internal unsafe static void* PlacementNew(uint __unnamed000, void* _Where, bb.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	/// <summary>
	/// Like PlacementNew, returns _Where unchanged and ignores _Size, so nothing is allocated here.
	/// </summary>
	internal unsafe static void* PlaceAt(uint _Size, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// Hands the pointer to __ExceptionPtrDestroy; it is the counterpart of AssignExceptionPtr.
	/// </summary>
	internal unsafe static void DestroyExceptionPtr(std.exception_ptr* c)
	{
		__ExceptionPtrDestroy(c);
	}

	/// <summary>
	/// Copies _Rhs into c through __ExceptionPtrCopy, then returns c so assignments can be chained.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.exception_ptr* AssignExceptionPtr(std.exception_ptr* c, std.exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy(c, _Rhs);
		return c;
	}

	internal static int GetMaxIntValue()
	{
		return int.MaxValue;
	}

	/// <summary>
	/// Goes straight to AllocateMemory for any size, with none of the 4096-byte split or zero check
	/// that AllocateAligned applies.
	/// </summary>
	internal unsafe static void* AllocateBytes(uint _Bytes)
	{
		return Module1.AllocateMemory(_Bytes);
	}

	/// <summary>
	/// Has no body, so the container is left as it is; AttachContainerBase and AttachFakeAllocator
	/// below are empty as well.
	/// </summary>
	internal unsafe static void ResetContainerBase(std._Container_base0* c)
	{
	}

	internal unsafe static void AttachContainerBase(std._Container_base0* c, std._Container_base0* _Al_proxy_cont)
	{
	}

	internal unsafe static void AttachFakeAllocator(std._Container_base0* c, std._Fake_allocator* _Al)
	{
	}

	/// <summary>
	/// Clears the word at offset 4 of c and then copies only the first word of _Right, so c never
	/// keeps the offset-4 value it had before.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std._Iterator_base12* AssignIteratorBase(std._Iterator_base12* c, std._Iterator_base12* _Right)
	{
		*(int*)((int)c + 4) = 0;
		*(int*)c = *(int*)_Right;
		return c;
	}

	/// <summary>
	/// Copies only the first word; unlike AssignIteratorBase, it leaves the word at offset 4 of c
	/// untouched.
	/// </summary>
	internal unsafe static std._Iterator_base12* CopyIteratorBase(std._Iterator_base12* c, std._Iterator_base12* _Right)
	{
		*(int*)c = *(int*)_Right;
		return c;
	}

	internal unsafe static std._Fake_proxy_ptr_impl* InitFakeProxyPtr(std._Fake_proxy_ptr_impl* c, std._Fake_allocator* _Al, std._Container_base0* _Cont)
	{
		return c;
	}

	internal unsafe static void DestroyFakeProxyPtr(std._Fake_proxy_ptr_impl* c)
	{
	}

	/// <summary>
	/// Reads the stored handle and zeroes the holder before returning it, so ownership moves to the
	/// caller and a later FreeHandle on this holder passes zero.
	/// </summary>
	internal unsafe static sbyte* TakeHandle(msclr.interop.details.HandleHolder* c)
	{
		int result = *(int*)c;
		*(int*)c = 0;
		return (sbyte*)result;
	}

	/// <summary>
	/// Reads the handle without clearing it, so the holder still owns it.
	/// </summary>
	internal unsafe static sbyte* GetHandle(msclr.interop.details.HandleHolder* c)
	{
		return (sbyte*)(*(int*)c);
	}

	/// <summary>
	/// Passes the stored word to DeleteArray but does not zero the holder, so a second call passes the same
	/// value again.
	/// </summary>
	internal unsafe static void FreeHandle(msclr.interop.details.HandleHolder* c)
	{
		Module1.DeleteArray(*(int*)c);
	}

	/// <summary>
	/// Stores the result of AllocateException(_size) in the holder's first word and returns the
	/// holder.
	/// </summary>
	internal unsafe static msclr.interop.details.HandleHolder* AllocateHandle(msclr.interop.details.HandleHolder* c, uint _size)
	{
		*(int*)c = (int)Module1.AllocateException(_size);
		return c;
	}

	internal unsafe static void DisposeWideStringPair(std.WideStringPair* _Buf)
	{
	}

	internal unsafe static void DisposeStringPair(std.StringPair* _Buf)
	{
	}

	internal unsafe static void DisposeWideStringVal(std.WideStringVal* _Buf)
	{
	}

	internal unsafe static void DisposeStringVal(std.StringVal* _Buf)
	{
	}

	internal unsafe static std.WideCharAllocator* GetWideStringAllocator(std.WideString* c)
	{
		return (std.WideCharAllocator*)c;
	}

	/// <summary>
	/// Sets the size at offset 16 to zero, the capacity at offset 20 to 7 and the first 16-bit
	/// character to zero, so the string reads as empty in its inline space.
	/// </summary>
	internal unsafe static void InitShortStringBuffer(std.WideString* c)
	{
		*(int*)((int)c + 16) = 0;
		*(int*)((int)c + 20) = 7;
		*(short*)c = 0;
	}

	internal unsafe static void DisposeWideStringBuffer(std.WideStringVal._Bxty* c)
	{
	}

	/// <summary>
	/// The capacity at offset 20 picks where the characters live: at 8 or above, the first word
	/// holds a pointer to a separate block; below 8, they start at c itself. For example, capacity
	/// 7 returns c, and capacity 20 returns the pointer stored at c.
	/// </summary>
	internal unsafe static char* GetWideStringValBuffer(std.WideStringVal* c)
	{
		char* result = (char*)c;
		int isLarge;
		if (8u <= (uint)(*(int*)((int)c + 20)))
		{
			isLarge = 1;
		}
		else
		{
			isLarge = 0;
		}
		// isLarge is built as an int and tested as a byte; only the values 0 and 1 are ever
		// stored, so the test matches the comparison above.
		if ((byte)isLarge != 0)
		{
			result = (char*)(*(int*)c);
		}
		return result;
	}

	internal unsafe static std.OperatorTag* AsOperatorTagFromStringValue(std.StringValue* c)
	{
		return (std.OperatorTag*)c;
	}

	/// <summary>
	/// The narrow form of InitShortStringBuffer: size 0, capacity 15 and a single zero byte as
	/// terminator.
	/// </summary>
	internal unsafe static void InitStringValueBuffer(std.StringValue* c)
	{
		*(int*)((int)c + 16) = 0;
		*(int*)((int)c + 20) = 15;
		*(sbyte*)c = 0;
	}

	internal unsafe static void DisposeStringBuffer(std.StringVal._Bxty* c)
	{
	}

	/// <summary>
	/// Same rule as GetWideStringValBuffer, but the threshold is 16 because characters here are single
	/// bytes: capacity 15 returns c, and capacity 16 or more returns the stored pointer.
	/// </summary>
	internal unsafe static sbyte* GetStringValBuffer(std.StringVal* c)
	{
		sbyte* result = (sbyte*)c;
		int isLarge;
		if (16u <= (uint)(*(int*)((int)c + 20)))
		{
			isLarge = 1;
		}
		else
		{
			isLarge = 0;
		}
		if ((byte)isLarge != 0)
		{
			result = (sbyte*)(*(int*)c);
		}
		return result;
	}

	/// <summary>
	/// Returns exactly what GetStringValBuffer returns for the same input.
	/// </summary>
	internal unsafe static sbyte* GetStringValBufferAlt(std.StringVal* c)
	{
		sbyte* result = (sbyte*)c;
		int isLarge;
		if (16u <= (uint)(*(int*)((int)c + 20)))
		{
			isLarge = 1;
		}
		else
		{
			isLarge = 0;
		}
		if ((byte)isLarge != 0)
		{
			result = (sbyte*)(*(int*)c);
		}
		return result;
	}

	/// <summary>
	/// Returns the pointer to the larger value; on a tie it returns _Left.
	/// </summary>
	internal unsafe static uint* MaxOfUintPointers(uint* _Left, uint* _Right)
	{
		uint* result;
		if (*_Left >= *_Right)
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	internal unsafe static std.WideCharAllocator* GetWideStringPairAllocator(std.WideStringPair* c)
	{
		return (std.WideCharAllocator*)c;
	}

	/// <summary>
	/// Has no body, so nothing is copied from _Val into c; AssignFp below is empty in the same way.
	/// </summary>
	internal unsafe static void AssignWideString(std.WideString* c, std.WideString* _Val)
	{
	}

	/// <summary>
	/// Applies the same capacity test as GetWideStringValBuffer (offset 20, at least 8) and returns
	/// only the decision.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsWideStringValLarge(std.WideStringVal* c)
	{
		int isLarge;
		if (8u <= (uint)(*(int*)((int)c + 20)))
		{
			isLarge = 1;
		}
		else
		{
			isLarge = 0;
		}
		return (byte)isLarge != 0;
	}

	internal unsafe static std.OperatorTag* GetStringPairAllocator(std.StringPair* c)
	{
		return (std.OperatorTag*)c;
	}

	internal unsafe static void AssignFp(std.StringValue* c, std.StringValue* _Val)
	{
	}

	/// <summary>
	/// Narrow counterpart of IsWideStringValLarge: true when the capacity at offset 20 is 16 or more.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsStringValLarge(std.StringVal* c)
	{
		int isLarge;
		if (16u <= (uint)(*(int*)((int)c + 20)))
		{
			isLarge = 1;
		}
		else
		{
			isLarge = 0;
		}
		return (byte)isLarge != 0;
	}

	internal unsafe static void AssignByte(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	/// <summary>
	/// memmove allows the two ranges to overlap; the destination is returned so calls can be
	/// chained.
	/// </summary>
	internal unsafe static sbyte* MoveBytes(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		Module1.memmove(_First1, _First2, _Count);
		return _First1;
	}

	/// <summary>
	/// Copies one 16-bit character through short pointers.
	/// </summary>
	internal unsafe static void AssignChar(char* _Left, char* _Right)
	{
		*(short*)_Left = *(short*)_Right;
	}

	/// <summary>
	/// Returns its argument unchanged; the other Identity helpers in this class do no conversion
	/// either.
	/// </summary>
	internal unsafe static std.WideCharAllocator* IdentityWideCharAllocator(std.WideCharAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.OperatorTag* IdentityOperatorTag(std.OperatorTag* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Has no body, so the pointer keeps its current value; ResetSbytePointer behaves the same.
	/// </summary>
	internal unsafe static void ResetCharPointer(char** _Obj)
	{
	}

	/// <summary>
	/// Copies the pointer as a 32-bit word, as every offset calculation in this class does, so
	/// these layouts assume 4-byte pointers.
	/// </summary>
	internal unsafe static void AssignCharPointer(char** _Obj, char** _Other_obj)
	{
		*(int*)_Obj = *(int*)_Other_obj;
	}

	internal unsafe static char* IdentityChar(char* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void ResetSbytePointer(sbyte** _Obj)
	{
	}

	internal unsafe static void AssignSbytePointer(sbyte** _Obj, sbyte** _Other_obj)
	{
		*(int*)_Obj = *(int*)_Other_obj;
	}

	internal unsafe static sbyte* IdentitySbyte(sbyte* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static std.WideStringVal* IdentityWideStringValPointer(std.WideStringVal* _Val)
	{
		return _Val;
	}

	internal unsafe static std.WideStringVal* IdentityWideStringValValue(std.WideStringVal* _Val)
	{
		return _Val;
	}

	internal unsafe static std.StringVal* IdentityStringValPointer(std.StringVal* _Val)
	{
		return _Val;
	}

	internal unsafe static std.StringVal* IdentityStringValValue(std.StringVal* _Val)
	{
		return _Val;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.WideCharAllocator* AssignWideCharAllocator(std.WideCharAllocator* c, std.WideCharAllocator* _Right)
	{
		return c;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.OperatorTag* AssignOperatorTag(std.OperatorTag* c, std.OperatorTag* _Right)
	{
		return c;
	}

	/// <summary>
	/// Fixed limit for this type, one less than the 2147483647 that GetStringValueMaxSize and GetWideCharAllocatorMaxSize
	/// return.
	/// </summary>
	internal unsafe static uint GetWideStringMaxSize(std.WideString* c)
	{
		return 2147483646u;
	}

	/// <summary>
	/// Counts above 2147483647 go to ThrowBadArrayNewLength first, because doubling such a count would not fit in 32
	/// bits. Byte sizes of 4096 or more go to AllocateWithHeader, smaller non-zero sizes to
	/// AllocateMemory, and zero gives null. For example, 100 characters need 200 bytes and use
	/// AllocateMemory, while 3000 need 6000 and use AllocateWithHeader.
	/// </summary>
	internal unsafe static char* AllocateWideChars(std.WideCharAllocator* c, uint _Count)
	{
		if (_Count > 2147483647u)
		{
			Module1.ThrowBadArrayNewLength();
		}
		uint bytes = _Count * 2u;
		void* result;
		if (bytes >= 4096u)
		{
			result = Module1.AllocateWithHeader(bytes);
		}
		else if (bytes != 0u)
		{
			result = Module1.AllocateMemory(bytes);
		}
		else
		{
			result = null;
		}
		return (char*)result;
	}

	internal unsafe static uint GetStringValueMaxSize(std.StringValue* c)
	{
		return 2147483647u;
	}

	/// <summary>
	/// Same three-way split as AllocateWideChars, but one byte per element, so no multiply and no
	/// overflow check is needed.
	/// </summary>
	internal unsafe static sbyte* AllocateNarrowChars(std.OperatorTag* c, uint _Count)
	{
		void* result;
		if (_Count >= 4096u)
		{
			result = Module1.AllocateWithHeader(_Count);
		}
		else if (_Count != 0u)
		{
			result = Module1.AllocateMemory(_Count);
		}
		else
		{
			result = null;
		}
		return (sbyte*)result;
	}

	internal unsafe static std.OperatorTag* GetOperatorTagSelf(std.OperatorTag* c)
	{
		return c;
	}

	internal unsafe static std.WideCharAllocator* GetWideStringAllocatorAlt(std.WideString* c)
	{
		return (std.WideCharAllocator*)c;
	}

	/// <summary>
	/// Zeroes only the first word and returns the same pointer; ZeroStringBuffer does the same for its
	/// type.
	/// </summary>
	internal unsafe static std.WideStringVal._Bxty* ZeroWideStringBuffer(std.WideStringVal._Bxty* c)
	{
		*(int*)c = 0;
		return c;
	}

	internal unsafe static uint GetWideCharAllocatorMaxSize(std.WideCharAllocator* c)
	{
		return 2147483647u;
	}

	internal unsafe static std.OperatorTag* AsGeFromFpAlt(std.StringValue* c)
	{
		return (std.OperatorTag*)c;
	}

	internal unsafe static std.StringVal._Bxty* ZeroStringBuffer(std.StringVal._Bxty* c)
	{
		*(int*)c = 0;
		return c;
	}

	/// <summary>
	/// Returns the largest 32-bit unsigned value, so callers comparing against it never hit a
	/// limit.
	/// </summary>
	internal unsafe static uint GetOperatorTagMaxSizeUnlimited(std.OperatorTag* c)
	{
		return uint.MaxValue;
	}

	internal unsafe static std.WideCharAllocator* GetWideStringPairAllocatorPtr(std.WideStringPair* c)
	{
		return (std.WideCharAllocator*)c;
	}

	internal unsafe static std.OperatorTag* GetStringPairAllocatorPtr(std.StringPair* c)
	{
		return (std.OperatorTag*)c;
	}

	internal unsafe static std.WideCharAllocator* IdentityWideCharAllocatorArg(std.WideCharAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.OperatorTag* IdentityOperatorTagArg(std.OperatorTag* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void AssignCharPointerAlt(char** _Obj, char** _Other_obj)
	{
		*(int*)_Obj = *(int*)_Other_obj;
	}

	internal unsafe static char** IdentityCharPointerValue(char** _Val)
	{
		return _Val;
	}

	internal unsafe static void* ToVoidCharIterator(char** _It)
	{
		return _It;
	}

	internal unsafe static char** IdentityCharPointerArg(char** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void AssignSbyteIterator(sbyte** _Obj, sbyte** _Other_obj)
	{
		*(int*)_Obj = *(int*)_Other_obj;
	}

	internal unsafe static sbyte** IdentitySbyteIterator(sbyte** _Val)
	{
		return _Val;
	}

	internal unsafe static void* ToVoidSbyteIterator(sbyte** _It)
	{
		return _It;
	}

	internal unsafe static sbyte** IdentitySbytePointerArg(sbyte** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns the pointer to the smaller value, because _Left is chosen whenever *_Right is at
	/// least *_Left; on a tie it returns _Left.
	/// </summary>
	internal unsafe static uint* MaxOfUintPointersAlt(uint* _Left, uint* _Right)
	{
		uint* result;
		if (*_Right >= *_Left)
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	/// <summary>
	/// Uses the same size rule as the typed allocators: 4096 bytes or more use AllocateWithHeader,
	/// 1 to 4095 use AllocateMemory, and 0 returns null without allocating.
	/// </summary>
	internal unsafe static void* AllocateAligned(uint _Bytes)
	{
		if (_Bytes >= 4096u)
		{
			return Module1.AllocateWithHeader(_Bytes);
		}
		if (_Bytes != 0u)
		{
			return Module1.AllocateMemory(_Bytes);
		}
		return null;
	}

	/// <summary>
	/// The check keeps the shift from overflowing: 2147483647 doubled is 4294967294, which still
	/// fits in a uint.
	/// </summary>
	internal static uint DoubleCount(uint _Count)
	{
		if (_Count > 2147483647u)
		{
			Module1.ThrowBadArrayNewLength();
		}
		return _Count << 1;
	}

	internal static uint IdentityCount(uint _Count)
	{
		return _Count;
	}

	internal static uint IdentityLength(uint _Len)
	{
		return _Len;
	}

	internal unsafe static char** IdentityCharArg(char** _Arg)
	{
		return _Arg;
	}

	internal unsafe static sbyte** IdentitySbyteArg(sbyte** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Asks for 35 extra bytes, rounds the address up to a multiple of 32 and stores the block's
	/// real start in the 4 bytes just before the returned address.
	/// </summary>
	internal unsafe static void* AllocateWithHeader(uint _Bytes)
	{
		uint paddedBytes = _Bytes + 35u;
		// A wrapped sum is never larger than _Bytes, so this catches overflow; for example,
		// 4294967290 plus 35 wraps to 29.
		if (paddedBytes <= _Bytes)
		{
			Module1.ThrowBadArrayNewLength();
		}
		uint block = (uint)Module1.AllocateMemory(paddedBytes);
		if (block != 0u)
		{
			// Clearing the low five bits rounds down. Because 35 was added first, at least 4 bytes
			// stay free below the result. For example, block 4104 gives 4139, which rounds to
			// 4128, and 4104 is stored at 4124.
			uint result = block + 35u & 4294967264u;
			*(int*)(result - 4u) = (int)block;
			return (void*)result;
		}
		// A null block is passed to _invalid_parameter_noinfo_noreturn instead of being adjusted;
		// the null return only follows that call.
		Module1._invalid_parameter_noinfo_noreturn();
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.ReverseCursor* AssignReverseCursor(std.ReverseCursor* c, std.ReverseCursor* _Right)
	{
		return c;
	}

	/// <summary>
	/// Passes the object to ResetFunction.
	/// </summary>
	internal unsafe static void DestroyVoidFunctionBase(std.VoidFunctionBase* c)
	{
		Module1.ResetFunction(c);
	}

	/// <summary>
	/// The pointer at offset 36 is the node that GetVoidFunctionImpl, IsVoidFunctionBaseEmpty, IsVoidFunctionLocal, SetVoidFunctionImpl and
	/// ResetVoidFunctionBase all read or write.
	/// </summary>
	internal unsafe static std.VoidFunctionImpl* GetVoidFunctionImpl(std.VoidFunctionBase* c)
	{
		return (std.VoidFunctionImpl*)(*(int*)((int)c + 36));
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsVoidFunctionBaseEmpty(std.VoidFunctionBase* c)
	{
		return *(int*)((int)c + 36) == 0;
	}

	/// <summary>
	/// Clears only the pointer at offset 36 and calls nothing on the node it held.
	/// </summary>
	internal unsafe static std.VoidFunctionBase* ResetVoidFunctionBase(std.VoidFunctionBase* c)
	{
		*(int*)((int)c + 36) = 0;
		return c;
	}

	/// <summary>
	/// Scans to the terminating zero byte and passes the count, which does not include the
	/// terminator, to AssignChars. An empty string gives 0, and "abc" gives 3.
	/// </summary>
	internal unsafe static std.StringValue* AssignStringValueFromString(std.StringValue* c, sbyte* _Ptr)
	{
		sbyte* ptr = _Ptr;
		if (*_Ptr != 0)
		{
			do
			{
				ptr++;
			}
			while (*ptr != 0);
		}
		int count = (int)((long)ptr - (long)_Ptr);
		return Module1.AssignChars(c, _Ptr, (uint)count);
	}

	internal unsafe static std.OperatorTag* InitOperatorTagWithAllocator(std.OperatorTag* c, std.OperatorTag* _Al)
	{
		return c;
	}

	/// <summary>
	/// Same scan as AssignStringValueFromString, returning the count of bytes before the first zero.
	/// </summary>
	internal unsafe static uint GetStringLength(sbyte* _First)
	{
		sbyte* ptr = _First;
		if (*_First != 0)
		{
			do
			{
				ptr++;
			}
			while (*ptr != 0);
		}
		return (uint)(int)((long)ptr - (long)_First);
	}

	internal unsafe static void SetVoidFunctionImpl(std.VoidFunctionBase* c, std.VoidFunctionImpl* _Ptr)
	{
		*(int*)((int)c + 36) = (int)_Ptr;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsVoidFunctionLocal(std.VoidFunctionBase* c)
	{
		return *(int*)((int)c + 36) == (int)c;
	}

	internal unsafe static std.WideCharAllocator* InitWideCharAllocator(std.WideCharAllocator* c, std.WideCharAllocator* _Al)
	{
		return c;
	}

	internal unsafe static void* PlacementNew(uint __unnamed000, void* _Where, d.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	/// <summary>
	/// The current connection in c is dropped through DisconnectSignal before SwapFunction takes over from
	/// other; reversing the order would pass the newly moved state to InvokeFunction and ResetFunction.
	/// </summary>
	internal unsafe static CstiSignalConnection* MoveSignalConnection(CstiSignalConnection* c, CstiSignalConnection* other)
	{
		Module1.DisconnectSignal(c);
		Module1.SwapFunction((std.VoidFunctionBase*)c, (std.VoidFunctionBase*)other);
		return c;
	}

	/// <summary>
	/// Calls InvokeFunction and then ResetFunction only when the word at offset 36 is non-zero; with zero there, nothing
	/// is called.
	/// </summary>
	internal unsafe static void DisconnectSignal(CstiSignalConnection* c)
	{
		if (*(int*)((int)c + 36) != 0)
		{
			Module1.InvokeFunction((std.VoidFunctionBase*)c);
			Module1.ResetFunction((std.VoidFunctionBase*)c);
		}
	}

	internal unsafe static void DestroyVoidFunction(std.VoidFunction* c)
	{
		Module1.ResetFunction((std.VoidFunctionBase*)c);
	}

	/// <summary>
	/// The handle at offset 4 goes to DecrementSharedRefCount only when it is non-zero, so an object whose fields were
	/// cleared by a move calls nothing.
	/// </summary>
	internal unsafe static void FreeNl(std.nl* c)
	{
		uint handle = (uint)(*(int*)((int)c + 4));
		if (handle != 0u)
		{
			Module1.DecrementSharedRefCount(handle);
		}
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsVoidFunctionEmpty(std.VoidFunction* c)
	{
		return *(int*)((int)c + 36) == 0;
	}

	/// <summary>
	/// Ignores _Where and only passes c to ResetFunction.
	/// </summary>
	internal unsafe static std.VoidFunction* InitVoidFunction(std.VoidFunction* c, void* _Where)
	{
		Module1.ResetFunction((std.VoidFunctionBase*)c);
		return c;
	}

	internal unsafe static std.VoidFunction* ResetVoidFunction(std.VoidFunction* c)
	{
		*(int*)((int)c + 36) = 0;
		return c;
	}

	internal unsafe static void ReleaseStringVector(std.HandleVector* c)
	{
		Module1.DestroyStringVector(c);
	}

	/// <summary>
	/// Takes the three words (first, last, end) out of _Right and zeroes each one, so _Right ends
	/// up empty. c's previous words are overwritten without being released, so c must hold nothing
	/// at this point.
	/// </summary>
	internal unsafe static std.HandleVector* MoveStringVector(std.HandleVector* c, std.HandleVector* _Right)
	{
		std.StringValue* end = (std.StringValue*)(*(int*)((int)_Right + 8));
		*(int*)((int)_Right + 8) = 0;
		std.StringValue* last = (std.StringValue*)(*(int*)((int)_Right + 4));
		*(int*)((int)_Right + 4) = 0;
		std.StringValue* first = (std.StringValue*)(*(int*)_Right);
		*(int*)_Right = 0;
		*(int*)c = (int)first;
		*(int*)((int)c + 4) = (int)last;
		*(int*)((int)c + 8) = (int)end;
		return c;
	}

	/// <summary>
	/// c is zeroed first so that ConstructStringVectorRange starts from an empty vector. The element count is the byte
	/// distance divided by 24: first 1000 and last 1072 give 3.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.HandleVector* CopyStringVector(std.HandleVector* c, std.HandleVector* _Right)
	{
		*(int*)c = 0;
		*(int*)((int)c + 4) = 0;
		*(int*)((int)c + 8) = 0;
		std.HandleVector* ptr = (std.HandleVector*)((int)_Right + 4);
		Module1.ConstructStringVectorRange(c, (uint)((*(int*)ptr - *(int*)_Right) / 24), (std.StringValue**)_Right, (std.StringValue**)ptr);
		return c;
	}

	internal unsafe static void DestroyNm(std.nm* c)
	{
		Module1.cdv((std.np*)c);
	}

	internal unsafe static CstiSignalConnection* ResetSignalConnection(CstiSignalConnection* c)
	{
		*(int*)((int)c + 36) = 0;
		return c;
	}

	internal unsafe static void DestroyNp(std.np* c)
	{
		Module1.cdv(c);
	}

	/// <summary>
	/// Same rule as FreeNl: DecrementSharedRefCount is called only for a non-zero handle at offset 4.
	/// </summary>
	internal unsafe static void FreeNq(std.nq* c)
	{
		uint handle = (uint)(*(int*)((int)c + 4));
		if (handle != 0u)
		{
			Module1.DecrementSharedRefCount(handle);
		}
	}

	internal unsafe static std.AllocatorTag* AsAllocatorTag(std.HandleVector* c)
	{
		return (std.AllocatorTag*)c;
	}

	internal unsafe static std.AllocatorTag* AsNrAlt(std.HandleVector* c)
	{
		return (std.AllocatorTag*)c;
	}

	internal unsafe static std.AllocatorTag* InitAllocatorTagWithAllocator(std.AllocatorTag* c, std.AllocatorTag* _Al)
	{
		return c;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.AllocatorTag* AssignAllocatorTag(std.AllocatorTag* c, std.AllocatorTag* _Right)
	{
		return c;
	}

	internal unsafe static std.AllocatorTag* AsAllocatorTagFromZeroedPair(std.ZeroedPair* c)
	{
		return (std.AllocatorTag*)c;
	}

	internal unsafe static std.AllocatorTag* AsNrFromNtAlt(std.ZeroedPair* c)
	{
		return (std.AllocatorTag*)c;
	}

	internal unsafe static void SetNpNode(std.np* c, std.nu* _Ptr)
	{
		*(int*)((int)c + 36) = (int)_Ptr;
	}

	internal unsafe static std.nu* GetNpNode(std.np* c)
	{
		return (std.nu*)(*(int*)((int)c + 36));
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsNpSelf(std.np* c)
	{
		return *(int*)((int)c + 36) == (int)c;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsNpNull(std.np* c)
	{
		return *(int*)((int)c + 36) == 0;
	}

	internal unsafe static void SwapVoidFunctions(std.VoidFunction* _Left, std.VoidFunction* _Right)
	{
		Module1.SwapFunction((std.VoidFunctionBase*)_Left, (std.VoidFunctionBase*)_Right);
	}

	/// <summary>
	/// Creates a blacklist request with a fresh completion source and tries to add it under guid.
	/// On a duplicate, the dictionary keeps its existing entry, the returned request is not stored,
	/// and the only trace is a console line naming the function.
	/// </summary>
	internal static BlacklistRequest RegisterBlacklistSource(string guid, System.Collections.Concurrent.ConcurrentDictionary<string, BlacklistRequest> sources, string function)
	{
		BlacklistRequest request = new BlacklistRequest();
		request.completionSource = new System.Threading.Tasks.TaskCompletionSource<Melralix.Models.Blacklist.IBlacklist>();
		if (!sources.TryAdd(guid, request))
		{
			System.Console.WriteLine("Guid for " + function + " was already in use");
		}
		return request;
	}

	internal unsafe static vpe.nv* GetNlHead(std.nl* c)
	{
		return (vpe.nv*)(*(int*)c);
	}

	internal unsafe static CstiSignalConnection* IdentitySignalConnection(CstiSignalConnection* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.AllocatorTag* IdentityAllocatorTag(std.AllocatorTag* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Stores the new pointer and returns the one it replaced; nothing is freed.
	/// </summary>
	internal unsafe static std.StringValue* ExchangeStringValuePointer(std.StringValue** _Val, void** _New_val)
	{
		std.StringValue* result = (std.StringValue*)(*(int*)_Val);
		*(int*)_Val = *(int*)_New_val;
		return result;
	}

	/// <summary>
	/// The tag and allocator arguments are not used; only the three pointers are copied, in order,
	/// into offsets 0, 4 and 8.
	/// </summary>
	internal unsafe static std.ZeroedPair* ConstructZeroedPairFromParts(std.ZeroedPair* c, std._One_then_variadic_args_t tag, std.AllocatorTag* _Val1, std.StringValue** _Val2, std.StringValue** _Val3, std.StringValue** _Val4)
	{
		*(int*)c = *(int*)_Val2;
		*(int*)((int)c + 4) = *(int*)_Val3;
		*(int*)((int)c + 8) = *(int*)_Val4;
		return c;
	}

	internal unsafe static std.ZeroedPair* ConstructZeroedPairEmpty(std.ZeroedPair* c, std._One_then_variadic_args_t tag, std.AllocatorTag* _Val1)
	{
		*(int*)c = 0;
		*(int*)((int)c + 4) = 0;
		*(int*)((int)c + 8) = 0;
		return c;
	}

	/// <summary>
	/// Unlike the other Free helpers, it reads the handle at offset 0 and passes it to DestroyStringVector,
	/// skipping zero.
	/// </summary>
	internal unsafe static void FreeNw(std.nw* c)
	{
		uint handle = (uint)(*(int*)c);
		if (handle != 0u)
		{
			Module1.DestroyStringVector(handle);
		}
	}

	internal unsafe static std.np* ResetNp(std.np* c)
	{
		*(int*)((int)c + 36) = 0;
		return c;
	}

	internal unsafe static vpe.nv* GetNqNode(std.nq* c)
	{
		return (vpe.nv*)(*(int*)c);
	}

	internal unsafe static void SwapVoidFunction(std.VoidFunction* c, std.VoidFunction* _Right)
	{
		Module1.SwapFunction((std.VoidFunctionBase*)c, (std.VoidFunctionBase*)_Right);
	}

	/// <summary>
	/// Writes the first, last and end pointers to offsets 0, 4 and 8, the same layout that MoveStringVector
	/// and ReallocateStringVector use.
	/// </summary>
	internal unsafe static std.StringVectorVal* InitStringVectorVal(std.StringVectorVal* c, std.StringValue* _First, std.StringValue* _Last, std.StringValue* _End)
	{
		*(int*)c = (int)_First;
		*(int*)((int)c + 4) = (int)_Last;
		*(int*)((int)c + 8) = (int)_End;
		return c;
	}

	internal unsafe static std.StringVectorVal* ResetStringVectorVal(std.StringVectorVal* c)
	{
		*(int*)c = 0;
		*(int*)((int)c + 4) = 0;
		*(int*)((int)c + 8) = 0;
		return c;
	}

	/// <summary>
	/// 178956970 is the largest count whose size at 24 bytes each fits in 32 bits (178956970 × 24 =
	/// 4294967280); larger requests go to ThrowStringVectorTooLong before reallocation.
	/// </summary>
	internal unsafe static void ReserveStringVector(std.HandleVector* c, uint _Newcapacity)
	{
		if (_Newcapacity > 178956970u)
		{
			Module1.ThrowStringVectorTooLong();
		}
		Module1.ReallocateStringVector(c, _Newcapacity);
	}

	/// <summary>
	/// Points first and last at the new block and end at capacity × 24 bytes past it. The old block
	/// is neither copied nor released, so this only fits a vector that holds nothing.
	/// </summary>
	internal unsafe static void ReallocateStringVector(std.HandleVector* c, uint _Newcapacity)
	{
		std.StringValue* ptr = Module1.AllocateStringValueBlock((std.AllocatorTag*)c, _Newcapacity);
		*(int*)c = (int)ptr;
		*(int*)((int)c + 4) = (int)ptr;
		*(int*)((int)c + 8) = (int)_Newcapacity * 24 + (int)ptr;
	}

	internal unsafe static uint GetNoMaxSize(std.HandleVector* c)
	{
		return 178956970u;
	}

	internal unsafe static uint GetAllocatorTagMaxSize(std.AllocatorTag* c)
	{
		return 178956970u;
	}

	/// <summary>
	/// Checks the count against the 24-byte limit, then splits by byte size like AllocateAligned.
	/// For example, 100 elements need 2400 bytes and use AllocateMemory, while 200 need 4800 and
	/// use AllocateWithHeader.
	/// </summary>
	internal unsafe static std.StringValue* AllocateStringValueBlock(std.AllocatorTag* c, uint _Count)
	{
		if (_Count > 178956970u)
		{
			Module1.ThrowBadArrayNewLength();
		}
		uint bytes = _Count * 24u;
		void* result;
		if (bytes >= 4096u)
		{
			result = Module1.AllocateWithHeader(bytes);
		}
		else if (bytes != 0u)
		{
			result = Module1.AllocateMemory(bytes);
		}
		else
		{
			result = null;
		}
		return (std.StringValue*)result;
	}

	internal unsafe static std.AllocatorTag* IdentityAllocatorTagArg(std.AllocatorTag* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.StringValue** IdentityStringValuePointer(std.StringValue** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.StringValue** IdentityStringValuePointerAlt(std.StringValue** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Reads the element pointer stored at the iterator's address.
	/// </summary>
	internal unsafe static std.StringValue* GetStringValueFromIterator(std.StringValue** _It)
	{
		return (std.StringValue*)(*(int*)_It);
	}

	internal unsafe static std.StringValue* IdentityStringValue(std.StringValue* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static std.VoidFunctionBase* IdentityVoidFunctionBase(std.VoidFunctionBase* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same guard as AllocateStringValueBlock, so the product of count and 24 cannot wrap.
	/// </summary>
	internal static uint GetStringValueByteSize(uint _Count)
	{
		if (_Count > 178956970u)
		{
			Module1.ThrowBadArrayNewLength();
		}
		return _Count * 24u;
	}

	/// <summary>
	/// Frees 8 bytes at c only when _Dealloc is true; otherwise it does nothing.
	/// </summary>
	internal unsafe static void FreeNy(std.ny* c, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Dealloc)
	{
		if (_Dealloc)
		{
			Module1.delete(c, 8u);
		}
	}

	/// <summary>
	/// Returns the address 4 bytes into the object, past its first word.
	/// </summary>
	internal unsafe static void* GetNyData(std.ny* c)
	{
		return (void*)((int)c + 4);
	}

	/// <summary>
	/// Copies the word at offset 4 into offset 0 and returns it, so both slots end up equal.
	/// </summary>
	internal unsafe static std.StringValue* ReleaseStringBackout(std.StringBackout* c)
	{
		int first = *(int*)((int)c + 4);
		*(int*)c = first;
		return (std.StringValue*)first;
	}

	/// <summary>
	/// Both cursor slots start at _Dest, and the allocator is stored at offset 8.
	/// </summary>
	internal unsafe static std.StringBackout* InitStringBackout(std.StringBackout* c, std.StringValue* _Dest, std.AllocatorTag* _Al_)
	{
		*(int*)c = (int)_Dest;
		*(int*)((int)c + 4) = (int)_Dest;
		*(int*)((int)c + 8) = (int)_Al_;
		return c;
	}

	internal unsafe static std.nl* IdentityNl(std.nl* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.nu* IdentityNu(std.nu* c)
	{
		return c;
	}

	internal unsafe static std.StringValue* IdentityStringValueArg(std.StringValue* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Moves both words and zeroes the source, so FreeNl on _Right later sees zero at offset 4 and
	/// skips DecrementSharedRefCount.
	/// </summary>
	internal unsafe static std.nl* MoveNl(std.nl* c, std.nl* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((int)c + 4) = *(int*)((int)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((int)_Right + 4) = 0;
		return c;
	}

	internal unsafe static std.nq* ResetNq(std.nq* c)
	{
		*(int*)c = 0;
		*(int*)((int)c + 4) = 0;
		return c;
	}

	internal unsafe static void* ToVoidStringValue(std.StringValue* _It)
	{
		return _It;
	}

	internal unsafe static std.nl* IdentityNlArg(std.nl* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same two-word move as MoveNl, without returning the target.
	/// </summary>
	internal unsafe static void MoveNq(std.nq* c, std.nq* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((int)c + 4) = *(int*)((int)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((int)_Right + 4) = 0;
	}

	internal unsafe static void* PlacementNew(uint __unnamed000, void* _Where, av.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	/// <summary>
	/// The limit keeps the shift in range: 1073741823 × 4 is 4294967292.
	/// </summary>
	internal static uint GetFourByteSize(uint _Count)
	{
		if (_Count > 1073741823u)
		{
			Module1.ThrowBadArrayNewLength();
		}
		return _Count << 2;
	}

	internal unsafe static void FreeStringHandle(std.StringHandle* c)
	{
		uint handle = (uint)(*(int*)((int)c + 4));
		if (handle != 0u)
		{
			Module1.DecrementSharedRefCount(handle);
		}
	}

	/// <summary>
	/// Passes the value pointer on to PushBackInt; InitVectorBaseFromValueAlt below does the same.
	/// </summary>
	internal unsafe static void InitVectorBaseFromValue(std.VectorBase* c, int* _Val)
	{
		Module1.PushBackInt(c, _Val);
	}

	internal unsafe static void InitVectorBaseFromValueAlt(std.VectorBase* c, int* _Ptr)
	{
		Module1.PushBackInt(c, _Ptr);
	}

	internal unsafe static void DestroyVectorBase(std.VectorBase* c)
	{
		Module1.DestroyIntVector(c);
	}

	/// <summary>
	/// Zeroes all three words without releasing any block they pointed to.
	/// </summary>
	internal unsafe static std.VectorBase* ResetVectorBase(std.VectorBase* c)
	{
		*(int*)c = 0;
		*(int*)((int)c + 4) = 0;
		*(int*)((int)c + 8) = 0;
		return c;
	}

	/// <summary>
	/// Frees the handle at offset 4 through DecrementSharedRefCount when it is non-zero, the same as the other Free
	/// helpers.
	/// </summary>
	internal unsafe static void FreeCallHistoryRef(std.CallHistoryRef* c)
	{
		uint handle = (uint)(*(int*)((int)c + 4));
		if (handle != 0u)
		{
			Module1.DecrementSharedRefCount(handle);
		}
	}

	/// <summary>
	/// Moves both words and zeroes _Right, so FreeCallHistoryRef on the source afterwards calls nothing.
	/// </summary>
	internal unsafe static std.CallHistoryRef* MoveCallHistoryRef(std.CallHistoryRef* c, std.CallHistoryRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((int)c + 4) = *(int*)((int)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((int)_Right + 4) = 0;
		return c;
	}

	/// <summary>
	/// Takes the byte distance between end and begin and divides it by 8, so begin 2000 and end
	/// 2024 give 3 elements.
	/// </summary>
	internal unsafe static uint GetCallHistoryRefCount(std.CallHistoryRefVector* c)
	{
		return (uint)(*(int*)((int)c + 4) - *(int*)c) / 8u;
	}

	internal unsafe static std.CallHistoryRef* GetCallHistoryRefEnd(std.CallHistoryRefVector* c)
	{
		return (std.CallHistoryRef*)(*(int*)((int)c + 4));
	}

	internal unsafe static std.CallHistoryRef* GetCallHistoryRefBegin(std.CallHistoryRefVector* c)
	{
		return (std.CallHistoryRef*)(*(int*)c);
	}

	internal unsafe static void FreeStringBase(std.StringBase* c)
	{
		uint handle = (uint)(*(int*)((int)c + 4));
		if (handle != 0u)
		{
			Module1.DecrementSharedRefCount(handle);
		}
	}

	internal unsafe static std.HistorySlot* ResetHistorySlot(std.HistorySlot* c)
	{
		*(int*)c = 0;
		*(int*)((int)c + 4) = 0;
		return c;
	}

	/// <summary>
	/// Passes the object to chm as a pd; DestroyOu below passes its object to chl as a pc.
	/// </summary>
	internal unsafe static void DestroyOw(std.ow* c)
	{
		Module1.chm((std.pd*)c);
	}

	internal unsafe static void DestroyOu(std.ou* c)
	{
		Module1.chl((std.pc*)c);
	}

	internal unsafe static void DestroyPc(std.pc* c)
	{
		Module1.chl(c);
	}

	internal unsafe static void DestroyPd(std.pd* c)
	{
		Module1.chm(c);
	}

	internal unsafe static void FreeSmallStringBase(std.SmallStringBase* c)
	{
		uint handle = (uint)(*(int*)((int)c + 4));
		if (handle != 0u)
		{
			Module1.DecrementSharedRefCount(handle);
		}
	}

	/// <summary>
	/// Frees only when the handle at offset 4 is non-zero; MoveHistorySlot leaves it zero on the source.
	/// </summary>
	internal unsafe static void FreeHistorySlot(std.HistorySlot* c)
	{
		uint handle = (uint)(*(int*)((int)c + 4));
		if (handle != 0u)
		{
			Module1.DecrementSharedRefCount(handle);
		}
	}

	internal unsafe static void FreeSmallStringHandle(std.SmallStringHandle* c)
	{
		uint handle = (uint)(*(int*)((int)c + 4));
		if (handle != 0u)
		{
			Module1.DecrementSharedRefCount(handle);
		}
	}

	internal unsafe static std.ElementAllocator* AsElementAllocatorFromVectorBase(std.VectorBase* c)
	{
		return (std.ElementAllocator*)c;
	}

	/// <summary>
	/// Sets the pointer at offset 36, the same field that GetPcNode, IsPcSelf, IsPcNull and ResetPc
	/// use.
	/// </summary>
	internal unsafe static void SetPcNode(std.pc* c, std.IteratorHandle* _Ptr)
	{
		*(int*)((int)c + 36) = (int)_Ptr;
	}

	internal unsafe static std.IteratorHandle* GetPcNode(std.pc* c)
	{
		return (std.IteratorHandle*)(*(int*)((int)c + 36));
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsPcSelf(std.pc* c)
	{
		// True when offset 36 holds the object's own address, as in IsVoidFunctionLocal and IsNpSelf.
		return *(int*)((int)c + 36) == (int)c;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsPcNull(std.pc* c)
	{
		return *(int*)((int)c + 36) == 0;
	}

	/// <summary>
	/// The pd helpers that follow use the same offset-36 field as the pc group.
	/// </summary>
	internal unsafe static void SetPdNode(std.pd* c, std.IteratorBase* _Ptr)
	{
		*(int*)((int)c + 36) = (int)_Ptr;
	}

	internal unsafe static std.IteratorBase* GetPdNode(std.pd* c)
	{
		return (std.IteratorBase*)(*(int*)((int)c + 36));
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsPdSelf(std.pd* c)
	{
		return *(int*)((int)c + 36) == (int)c;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsPdNull(std.pd* c)
	{
		return *(int*)((int)c + 36) == 0;
	}

	internal unsafe static std.ElementAllocator* AsElementAllocatorFromVectorProxy(std.VectorProxy* c)
	{
		return (std.ElementAllocator*)c;
	}

	/// <summary>
	/// Same registration rule as RegisterBlacklistSource, but for call history items: a duplicate
	/// guid keeps the existing entry and only logs.
	/// </summary>
	internal static CallHistoryRequest RegisterCallHistorySource(string guid, System.Collections.Concurrent.ConcurrentDictionary<string, CallHistoryRequest> sources, string function)
	{
		CallHistoryRequest request = new CallHistoryRequest();
		request.completionSource = new System.Threading.Tasks.TaskCompletionSource<System.Collections.Generic.IEnumerable<Melralix.Models.CallHistory.ICallHistoryItem>>();
		if (!sources.TryAdd(guid, request))
		{
			System.Console.WriteLine("Guid for " + function + " was already in use");
		}
		return request;
	}

	/// <summary>
	/// Status replies are registered the same way, with a completion source that yields an HTTP
	/// status code; a duplicate guid is logged and not stored.
	/// </summary>
	internal static StatusCompletionSource RegisterStatusSource(string guid, System.Collections.Concurrent.ConcurrentDictionary<string, StatusCompletionSource> sources, string function)
	{
		StatusCompletionSource request = new StatusCompletionSource();
		request.completionSource = new System.Threading.Tasks.TaskCompletionSource<System.Net.HttpStatusCode>();
		if (!sources.TryAdd(guid, request))
		{
			System.Console.WriteLine("Guid for " + function + " was already in use");
		}
		return request;
	}

	internal unsafe static vpe.pk* GetStringBaseNode(std.StringBase* c)
	{
		return (vpe.pk*)(*(int*)c);
	}

	internal unsafe static vpe.pl* GetStringHandleNode(std.StringHandle* c)
	{
		return (vpe.pl*)(*(int*)c);
	}

	internal unsafe static int* IdentityIntPointer(int* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The tag selects no behaviour; the three words are simply zeroed.
	/// </summary>
	internal unsafe static std.VectorProxy* InitVectorProxyEmpty(std.VectorProxy* c, std._Zero_then_variadic_args_t tag)
	{
		*(int*)c = 0;
		*(int*)((int)c + 4) = 0;
		*(int*)((int)c + 8) = 0;
		return c;
	}

	internal unsafe static std.CallHistoryRef* IdentityCallHistoryRef(std.CallHistoryRef* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Moves the two words and zeroes the source, so only c still refers to the handle.
	/// </summary>
	internal unsafe static void MoveHistorySlot(std.HistorySlot* c, std.HistorySlot* _Val)
	{
		*(int*)c = *(int*)_Val;
		*(int*)((int)c + 4) = *(int*)((int)_Val + 4);
		*(int*)_Val = 0;
		*(int*)((int)_Val + 4) = 0;
	}

	/// <summary>
	/// Has no body; the ints between _First and _Last are left as they are, and no memory is
	/// released.
	/// </summary>
	internal unsafe static void DestroyIntRange(int* _First, int* _Last, std.ElementAllocator* _Al)
	{
	}

	internal unsafe static std.pc* ResetPc(std.pc* c)
	{
		*(int*)((int)c + 36) = 0;
		return c;
	}

	internal unsafe static std.pd* ResetPd(std.pd* c)
	{
		*(int*)((int)c + 36) = 0;
		return c;
	}

	internal unsafe static vpe.pl* GetSmallStringBaseNode(std.SmallStringBase* c)
	{
		return (vpe.pl*)(*(int*)c);
	}

	/// <summary>
	/// Zeroes the three words without freeing anything they referred to.
	/// </summary>
	internal unsafe static std.IntVectorVal* ResetIntVectorVal(std.IntVectorVal* c)
	{
		*(int*)c = 0;
		*(int*)((int)c + 4) = 0;
		*(int*)((int)c + 8) = 0;
		return c;
	}

	internal unsafe static std.ElementAllocator* IdentityElementAllocator(std.ElementAllocator* c)
	{
		return c;
	}

	internal unsafe static vpe.pk* GetSmallStringHandleNode(std.SmallStringHandle* c)
	{
		return (vpe.pk*)(*(int*)c);
	}

	internal unsafe static int* IdentityIntPointerArg(int* _Arg)
	{
		return _Arg;
	}
}
