/*
 * Low-level helpers over raw memory for small handle structs, vectors and strings, plus factories
 * that register pending configuration and contact requests by guid. Most handle structs are two
 * 4-byte words: the target address at offset 0 and a reference-count block address at offset 4.
 * The release, move-assign, reset, swap and getter helpers all read or write those words as 32-bit
 * ints. Release helpers call DecrementRefCount only when the second word is nonzero, and
 * move-assign helpers copy both words and then zero the source, so a moved-from handle releases
 * nothing afterwards. Vector helpers read begin, end and capacity-end words at offsets 0, 4 and 8,
 * and string helpers read a size at offset 16 and choose inline or separate storage from the value
 * at offset 20.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Melralix.Models.Configuration;
using Melralix.Models.Contact;
using BusinessCategory = vpe.BusinessCategory;
using BusinessDirectoryItem = vpe.BusinessDirectoryItem;
using BusinessLocation = vpe.BusinessLocation;
using BusinessType = vpe.BusinessType;
using Contact = vpe.Contact;
using Data = vpe.Data;
using MessageItem = vpe.MessageItem;
using Name = vpe.Name;
using PhoneNumber = vpe.PhoneNumber;
using PhysicalAddress = vpe.PhysicalAddress;
using std;
using HandleRef = std.HandleRef;

internal partial class Module1
{
	/// <summary>
	/// Returns its argument unchanged; no memory is read or written.
	/// </summary>
	internal unsafe static PassThroughValue* PassThroughEd(PassThroughValue* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Transfers a two-word value from _Right to c by copying both 4-byte words and then zeroing
	/// _Right's words. Whatever c held before is overwritten without being released, so a caller
	/// that had c owning a count must release or reset it first.
	/// </summary>
	internal unsafe static void MoveTwo(MovablePair* c, MovablePair* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
	}

	/// <summary>
	/// The size argument and the tag are ignored and _Where is returned as is, so the caller
	/// supplies memory of the right size and alignment.
	/// </summary>
	internal unsafe static void* PlacementNew(uint __unnamed000, void* _Where, PlacementScopeA.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	/// <summary>
	/// Drops this buffer's share of a reference count. The second word (offset 4) holds the count
	/// block's address, and a zero there means nothing is owned, so the release is skipped. The
	/// first word is left as it is.
	/// </summary>
	internal unsafe static void ReleaseNativeBuffer(NativeBuffer* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	/// <summary>
	/// Same two-word transfer as MoveTwo, but it returns c so calls can be chained. Afterwards
	/// _Right reads as empty, and a later release of it does nothing.
	/// </summary>
	internal unsafe static NativeBuffer* MoveAssignNativeBuffer(NativeBuffer* c, NativeBuffer* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseTargetRef(TargetRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	/// <summary>
	/// Zeroes both words so the slot owns nothing; ReleaseConfigurationSlot on it then skips
	/// DecrementRefCount.
	/// </summary>
	internal unsafe static ConfigurationSlot* ResetConfigurationSlot(ConfigurationSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	/// <summary>
	/// The holder is treated as a CallbackA at the same address, so its layout must start with a
	/// CallbackA for TidyCallbackA to read the right fields.
	/// </summary>
	internal unsafe static void ReleaseCallbackAHolder(CallbackAHolder* c)
	{
		TidyCallbackA((CallbackA*)c);
	}

	internal unsafe static void ReleaseCallbackA(CallbackA* c)
	{
		TidyCallbackA(c);
	}

	internal unsafe static void ReleaseConfigurationSlot(ConfigurationSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseTargetSlot(TargetSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	/// <summary>
	/// The head pointer lives at byte offset 36 of the callback object. SetCallbackAHead,
	/// GetCallbackAHead, IsVgSelfLinked, IsVgEmpty and ResetCallbackAHead all use that one word,
	/// and the B and C variants below use the same offset.
	/// </summary>
	internal unsafe static void SetCallbackAHead(CallbackA* c, CallbackAImpl* _Ptr)
	{
		*(int*)((nint)c + 36) = (int)_Ptr;
	}

	internal unsafe static CallbackAImpl* GetCallbackAHead(CallbackA* c)
	{
		return (CallbackAImpl*)(*(int*)((nint)c + 36));
	}

	/// <summary>
	/// True when the word at offset 36 equals the object's own address, a state distinct from the
	/// empty case tested by IsVgEmpty. The address is compared as an int, matching how
	/// SetCallbackAHead stores it.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsVgSelfLinked(CallbackA* c)
	{
		return *(int*)((nint)c + 36) == (int)c;
	}

	/// <summary>
	/// True only when the head word is zero, as it is after ResetCallbackAHead.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsVgEmpty(CallbackA* c)
	{
		return *(int*)((nint)c + 36) == 0;
	}

	/// <summary>
	/// Creates a pending request with a fresh TaskCompletionSource and stores it under guid, so
	/// that a later step can look it up by that key. TryAdd fails when the key is already present.
	/// In that case the dictionary keeps its earlier entry and a message naming function is written
	/// to the console. The new source is still returned, but it cannot be reached through the
	/// dictionary.
	/// </summary>
	internal static ConfigCompletionSource RegisterConfigurationSource(string guid, ConcurrentDictionary<string, ConfigCompletionSource> sources, string function)
	{
		ConfigCompletionSource source = new ConfigCompletionSource();
		source.completionSource = new TaskCompletionSource<IConfiguration>();
		if (!sources.TryAdd(guid, source))
		{
			Console.WriteLine("Guid for " + function + " was already in use");
		}
		return source;
	}

	/// <summary>
	/// Reads the target address from the first word only; the count block in the second word is not
	/// touched, so no ownership is taken.
	/// </summary>
	internal unsafe static TargetObject* GetTargetRefTarget(TargetRef* c)
	{
		return (TargetObject*)(*(int*)c);
	}

	internal unsafe static NativeBuffer* ReturnNativeBufferArg(NativeBuffer* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void MoveAssignConfigurationSlot(ConfigurationSlot* c, ConfigurationSlot* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
	}

	/// <summary>
	/// Zeroes only the head word at offset 36; the callback's other fields keep their values.
	/// </summary>
	internal unsafe static CallbackA* ResetCallbackAHead(CallbackA* c)
	{
		*(int*)((nint)c + 36) = 0;
		return c;
	}

	internal unsafe static TargetObject* GetTargetSlotTarget(TargetSlot* c)
	{
		return (TargetObject*)(*(int*)c);
	}

	/// <summary>
	/// Frees the 8-byte block only when _Dealloc is true; with false the call does nothing.
	/// </summary>
	internal unsafe static void FreeRefCountBlockA(RefCountBlockA* c, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
	{
		if (_Dealloc)
		{
			delete(c, 8u);
		}
	}

	/// <summary>
	/// The payload starts 4 bytes in, just after the block's first word.
	/// </summary>
	internal unsafe static void* GetRefCountBlockAData(RefCountBlockA* c)
	{
		return (void*)((nint)c + 4);
	}

	internal unsafe static TargetRef* ReturnTargetRefArg(TargetRef* _Arg)
	{
		return _Arg;
	}

	internal unsafe static CallbackAImpl* ReturnCallbackAImplArg(CallbackAImpl* c)
	{
		return c;
	}

	internal unsafe static TargetRef* MoveAssignTargetRef(TargetRef* c, TargetRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static TargetSlot* ResetTargetSlot(TargetSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static TargetRef* ReturnTargetRefArgAlt(TargetRef* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void MoveAssignTargetSlot(TargetSlot* c, TargetSlot* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
	}

	internal unsafe static void* PlacementNew(uint __unnamed000, void* _Where, PlacementScopeB.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	internal unsafe static void ReleasePrimaryRef(PrimaryRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseContactRef(ContactRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static ContactRef* MoveAssignContactRef(ContactRef* c, ContactRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	/// <summary>
	/// Element count of a vector whose elements are 8 bytes: end minus begin, shifted right by 3.
	/// For example, begin 0x1000 and end 0x1018 give 24 bytes, so 3 refs. An empty vector with both
	/// words zero gives 0.
	/// </summary>
	internal unsafe static uint GetContactRefCount(ContactRefVector* c)
	{
		return (uint)(*(int*)((nint)c + 4) - *(int*)c >> 3);
	}

	/// <summary>
	/// End is one past the last element, so walking from GetContactRefBegin up to, but not
	/// including, this address visits every element.
	/// </summary>
	internal unsafe static ContactRef* GetContactRefEnd(ContactRefVector* c)
	{
		return (ContactRef*)(*(int*)((nint)c + 4));
	}

	internal unsafe static ContactRef* GetContactRefBegin(ContactRefVector* c)
	{
		return (ContactRef*)(*(int*)c);
	}

	internal unsafe static void ReleaseSecondaryRef(SecondaryRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static ContactSlot* ResetContactSlot(ContactSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseCallbackCHolder(CallbackCHolder* c)
	{
		TidyCallbackC((CallbackC*)c);
	}

	internal unsafe static void ReleaseCallbackBHolder(CallbackBHolder* c)
	{
		TidyCallbackB((CallbackB*)c);
	}

	internal unsafe static void ReleaseCallbackB(CallbackB* c)
	{
		TidyCallbackB(c);
	}

	internal unsafe static void ReleaseCallbackC(CallbackC* c)
	{
		TidyCallbackC(c);
	}

	internal unsafe static void ReleasePrimarySlot(PrimarySlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseContactSlot(ContactSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseSecondarySlot(SecondarySlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	/// <summary>
	/// B variant of the head-word helpers, using the same offset 36 as CallbackA.
	/// </summary>
	internal unsafe static void SetCallbackBHead(CallbackB* c, CallbackBImpl* _Ptr)
	{
		*(int*)((nint)c + 36) = (int)_Ptr;
	}

	internal unsafe static CallbackBImpl* GetCallbackBHead(CallbackB* c)
	{
		return (CallbackBImpl*)(*(int*)((nint)c + 36));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsWiSelfLinked(CallbackB* c)
	{
		return *(int*)((nint)c + 36) == (int)c;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsWiEmpty(CallbackB* c)
	{
		return *(int*)((nint)c + 36) == 0;
	}

	internal unsafe static void SetCallbackCHead(CallbackC* c, CallbackCImpl* _Ptr)
	{
		*(int*)((nint)c + 36) = (int)_Ptr;
	}

	internal unsafe static CallbackCImpl* GetCallbackCHead(CallbackC* c)
	{
		return (CallbackCImpl*)(*(int*)((nint)c + 36));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsWjSelfLinked(CallbackC* c)
	{
		return *(int*)((nint)c + 36) == (int)c;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsWjEmpty(CallbackC* c)
	{
		return *(int*)((nint)c + 36) == 0;
	}

	/// <summary>
	/// Same registration as RegisterConfigurationSource, but the pending task yields a sequence of
	/// contact items. The duplicate-guid handling is identical.
	/// </summary>
	internal static ContactListSource RegisterContactListSource(string guid, ConcurrentDictionary<string, ContactListSource> sources, string function)
	{
		ContactListSource source = new ContactListSource();
		source.completionSource = new TaskCompletionSource<IEnumerable<IContactItem>>();
		if (!sources.TryAdd(guid, source))
		{
			Console.WriteLine("Guid for " + function + " was already in use");
		}
		return source;
	}

	/// <summary>
	/// Single-item variant: the task is typed to complete with one IContactItem.
	/// </summary>
	internal static ContactItemSource RegisterContactItemSource(string guid, ConcurrentDictionary<string, ContactItemSource> sources, string function)
	{
		ContactItemSource source = new ContactItemSource();
		source.completionSource = new TaskCompletionSource<IContactItem>();
		if (!sources.TryAdd(guid, source))
		{
			Console.WriteLine("Guid for " + function + " was already in use");
		}
		return source;
	}

	internal unsafe static SecondaryObject* GetSecondaryRefTarget(SecondaryRef* c)
	{
		return (SecondaryObject*)(*(int*)c);
	}

	internal unsafe static PrimaryObject* GetPrimaryRefTarget(PrimaryRef* c)
	{
		return (PrimaryObject*)(*(int*)c);
	}

	internal unsafe static ContactRef* ReturnContactRefArg(ContactRef* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void MoveAssignContactSlot(ContactSlot* c, ContactSlot* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
	}

	internal unsafe static CallbackB* ResetCallbackB(CallbackB* c)
	{
		*(int*)((nint)c + 36) = 0;
		return c;
	}

	internal unsafe static CallbackC* ResetCallbackC(CallbackC* c)
	{
		*(int*)((nint)c + 36) = 0;
		return c;
	}

	internal unsafe static PrimaryObject* GetPrimarySlotTarget(PrimarySlot* c)
	{
		return (PrimaryObject*)(*(int*)c);
	}

	internal unsafe static SecondaryObject* GetSecondarySlotTarget(SecondarySlot* c)
	{
		return (SecondaryObject*)(*(int*)c);
	}

	internal unsafe static void FreeRefCountBlockB(RefCountBlockB* c, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
	{
		if (_Dealloc)
		{
			delete(c, 8u);
		}
	}

	internal unsafe static void* GetRefCountBlockBData(RefCountBlockB* c)
	{
		return (void*)((nint)c + 4);
	}

	internal unsafe static void FreeRefCountBlockC(RefCountBlockC* c, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
	{
		if (_Dealloc)
		{
			delete(c, 8u);
		}
	}

	internal unsafe static void* GetRefCountBlockCData(RefCountBlockC* c)
	{
		return (void*)((nint)c + 4);
	}

	internal unsafe static SecondaryRef* ReturnSecondaryRefArg(SecondaryRef* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PrimaryRef* ReturnPrimaryRefArg(PrimaryRef* _Arg)
	{
		return _Arg;
	}

	internal unsafe static CallbackCImpl* ReturnCallbackCImplArg(CallbackCImpl* c)
	{
		return c;
	}

	internal unsafe static CallbackBImpl* ReturnCallbackBImplArg(CallbackBImpl* c)
	{
		return c;
	}

	internal unsafe static PrimaryRef* MoveAssignPrimaryRef(PrimaryRef* c, PrimaryRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static SecondaryRef* MoveAssignSecondaryRef(SecondaryRef* c, SecondaryRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static PrimarySlot* ResetPrimarySlot(PrimarySlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static SecondarySlot* ResetSecondarySlot(SecondarySlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static PrimaryRef* ReturnPrimaryRefArgAlt(PrimaryRef* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void MoveAssignPrimarySlot(PrimarySlot* c, PrimarySlot* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
	}

	internal unsafe static SecondaryRef* ReturnSecondaryRefArgAlt(SecondaryRef* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void MoveAssignSecondarySlot(SecondarySlot* c, SecondarySlot* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
	}

	internal unsafe static void* PlacementNew(uint __unnamed000, void* _Where, PlacementScopeC.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	/// <summary>
	/// Does nothing with the block it is given; no count changes.
	/// </summary>
	internal unsafe static void NoOpRefCount(_Ref_count_base* c)
	{
	}

	/// <summary>
	/// Reports no target for any requested type, whatever type_info is passed.
	/// </summary>
	internal unsafe static void* GetNullRefTarget(_Ref_count_base* c, type_info* A_0)
	{
		return null;
	}

	/// <summary>
	/// Sets both counters, at offsets 4 and 8, to 1 and returns the same block.
	/// </summary>
	internal unsafe static _Ref_count_base* InitRefCounts(_Ref_count_base* c)
	{
		*(int*)((nint)c + 4) = 1;
		*(int*)((nint)c + 8) = 1;
		return c;
	}

	/// <summary>
	/// Changes the string's size to _New_size. Shrinking, or keeping the same size, rewrites only
	/// the size word and a zero terminator; growing hands the extra length to AppendFill with _Ch.
	/// For example, going from size 10 to 4 stores 4 and zeroes byte 4, while going from 10 to 15
	/// passes 5 and _Ch to AppendFill.
	/// </summary>
	internal unsafe static void ResizeStringFill(StringValue* c, uint _New_size, sbyte _Ch)
	{
		sbyte* buffer;
		uint size = (uint)(*(int*)((nint)c + 16));
		if (_New_size <= size)
		{
			*(int*)((nint)c + 16) = (int)_New_size;
			buffer = (sbyte*)c;
			// A value of 16 or more at offset 20 means the characters live in a separate buffer
			// whose address is the first word. Below 16, they are stored inline starting at the
			// struct itself.
			if ((uint)(*(int*)((nint)c + 20)) >= 16u)
			{
				buffer = (sbyte*)(*(int*)c);
			}
			*(sbyte*)((long)buffer + (long)(ulong)_New_size) = 0;
		}
		else
		{
			// Growth path: only the difference, _New_size minus the current size, is passed on.
			AppendFill(c, _New_size - size, _Ch);
		}
	}

	/// <summary>
	/// GetStringSize and GetStringLength read the same word at offset 16, so they always agree.
	/// </summary>
	internal unsafe static uint GetStringSize(StringValue* c)
	{
		return (uint)(*(int*)((nint)c + 16));
	}

	/// <summary>
	/// Returns the address of character _Off, using the same inline-or-separate choice as
	/// ResizeStringFill. _Off is not checked against the size, so callers must keep it in range.
	/// </summary>
	internal unsafe static sbyte* GetStringCharAt(StringValue* c, uint _Off)
	{
		sbyte* buffer = (sbyte*)c;
		if ((uint)(*(int*)((nint)c + 20)) >= 16u)
		{
			buffer = (sbyte*)(*(int*)c);
		}
		return buffer + (long)(ulong)_Off;
	}

	/// <summary>
	/// Writes the size and a zero terminator at that index without checking capacity, so _New_size
	/// must not exceed what the current storage holds.
	/// </summary>
	internal unsafe static void SetStringSize(StringValue* c, uint _New_size)
	{
		*(int*)((nint)c + 16) = (int)_New_size;
		sbyte* buffer = (sbyte*)c;
		if ((uint)(*(int*)((nint)c + 20)) >= 16u)
		{
			buffer = (sbyte*)(*(int*)c);
		}
		*(sbyte*)((long)buffer + (long)(ulong)_New_size) = 0;
	}

	internal unsafe static uint GetStringLength(StringValue* c)
	{
		return (uint)(*(int*)((nint)c + 16));
	}

	/// <summary>
	/// A contact starts with one word, followed by a two-word data slot at offset 4; all three
	/// words are zeroed here.
	/// </summary>
	internal unsafe static Contact* ResetContact(Contact* c)
	{
		*(int*)c = 0;
		DataSlot* slot = (DataSlot*)((nint)c + 4);
		*(int*)slot = 0;
		*(int*)((nint)slot + 4) = 0;
		return c;
	}

	internal unsafe static DataSlot* ResetDataSlot(DataSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static DataHandleSlot* ResetDataHandleSlot(DataHandleSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static NameRef* ResetNameRef(NameRef* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static NameSlot* ResetNameSlot(NameSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static PhysicalAddressRef* ResetPhysicalAddressRef(PhysicalAddressRef* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static SlotXs* ResetSlotXs(SlotXs* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseContact(Contact* c)
	{
		// Offset 8 is the count word of the data slot embedded at offset 4, so releasing a contact
		// drops only that slot's share.
		uint rep = (uint)(*(int*)((nint)c + 4 + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	/// <summary>
	/// Releases the string stored 4 bytes into the phone number and returns the same pointer; the
	/// first word is not touched.
	/// </summary>
	internal unsafe static PhoneNumber* ReleasePhoneNumber(PhoneNumber* c)
	{
		ReleaseString((StringValue*)((nint)c + 4));
		return c;
	}

	internal unsafe static void ReleaseCallBalanceRef(CallBalanceRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseCredentialRef(CredentialRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static CredentialRef* MoveAssignCredentialRef(CredentialRef* c, CredentialRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseIceServerRef(IceServerRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseMessageItemRef(MessageItemRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseSharedHandle(SharedHandle* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static SharedHandle* MoveAssignSharedHandle(SharedHandle* c, SharedHandle* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseDirectoryItemRef(DirectoryItemRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseHandleRef(HandleRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static HandleRef* MoveAssignHandleRef(HandleRef* c, HandleRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseStringSlot(StringSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static StringSlot* MoveAssignStringSlot(StringSlot* c, StringSlot* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseHandleRefH(HandleRefH* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static HandleRefH* MoveAssignHandleRefH(HandleRefH* c, HandleRefH* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static CredentialRef* GetCredentialRefEnd(CredentialRefVector* c)
	{
		return (CredentialRef*)(*(int*)((nint)c + 4));
	}

	internal unsafe static CredentialRef* GetCredentialRefBegin(CredentialRefVector* c)
	{
		return (CredentialRef*)(*(int*)c);
	}

	internal unsafe static IceServerRef* GetIceServerRefEnd(IceServerRefVector* c)
	{
		return (IceServerRef*)(*(int*)((nint)c + 4));
	}

	internal unsafe static IceServerRef* GetIceServerRefBegin(IceServerRefVector* c)
	{
		return (IceServerRef*)(*(int*)c);
	}

	internal unsafe static void ReleaseDataSlot(DataSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static DataSlot* MoveAssignDataSlot(DataSlot* c, DataSlot* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static StringValue* GetNoEnd(HandleVector* c)
	{
		return (StringValue*)(*(int*)((nint)c + 4));
	}

	internal unsafe static StringValue* GetNoBegin(HandleVector* c)
	{
		return (StringValue*)(*(int*)c);
	}

	/// <summary>
	/// Self-assignment returns c untouched. Otherwise the source's begin and end words are handed
	/// to InsertStringRange with a forward iterator tag.
	/// </summary>
	internal unsafe static HandleVector* CopyAssignStringVector(HandleVector* c, HandleVector* _Right)
	{
		if (c == _Right)
		{
			return c;
		}
		forward_iterator_tag _Tag = default(forward_iterator_tag);
		InsertStringRange(c, (StringValue*)(*(int*)_Right), (StringValue*)(*(int*)((nint)_Right + 4)), _Tag);
		return c;
	}

	/// <summary>
	/// Forwards to AppendStringVector, so both names reach the same capacity check.
	/// </summary>
	internal unsafe static void PushBackStringVector(HandleVector* c, StringValue* _Val)
	{
		AppendStringVector(c, _Val);
	}

	/// <summary>
	/// When end equals capacity-end (offset 8) there is no free slot, so GrowAndInsertString gets
	/// the end position to make room and insert there. Otherwise EmplaceStringSlot builds the value
	/// at the end. An empty vector with all three words zero takes the growth path.
	/// </summary>
	internal unsafe static void AppendStringVector(HandleVector* c, StringValue* _Val)
	{
		uint last = (uint)(*(int*)((nint)c + 4));
		if ((int)last == *(int*)((nint)c + 8))
		{
			GrowAndInsertString(c, last, _Val);
		}
		else
		{
			EmplaceStringSlot(c, _Val);
		}
	}

	internal unsafe static HandleVector* ResetStringVector(HandleVector* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		*(int*)((nint)c + 8) = 0;
		return c;
	}

	/// <summary>
	/// The address of element _Pos is begin plus _Pos times 8, so position 2 is 16 bytes past
	/// begin. There is no bounds check, so keep _Pos below GetSharedHandleCount.
	/// </summary>
	internal unsafe static SharedHandle* GetSharedHandleAt(SharedHandleVector* c, uint _Pos)
	{
		return (SharedHandle*)((int)(_Pos * 8) + *(int*)c);
	}

	internal unsafe static uint GetSharedHandleCount(SharedHandleVector* c)
	{
		return (uint)(*(int*)((nint)c + 4) - *(int*)c >> 3);
	}

	/// <summary>
	/// Same self-check and range handoff as CopyAssignStringVector, using InsertHandleRange over
	/// 8-byte handles.
	/// </summary>
	internal unsafe static SharedHandleVector* CopyAssignSharedHandleVector(SharedHandleVector* c, SharedHandleVector* _Right)
	{
		if (c == _Right)
		{
			return c;
		}
		forward_iterator_tag _Tag = default(forward_iterator_tag);
		InsertHandleRange(c, (SharedHandle*)(*(int*)_Right), (SharedHandle*)(*(int*)((nint)_Right + 4)), _Tag);
		return c;
	}

	internal unsafe static void PushBackSharedHandle(SharedHandleVector* c, SharedHandle* _Val)
	{
		AppendSharedHandle(c, _Val);
	}

	/// <summary>
	/// Mirrors AppendStringVector: a full vector goes through GrowAndInsertHandle, otherwise
	/// EmplaceHandleSlot fills the next slot.
	/// </summary>
	internal unsafe static void AppendSharedHandle(SharedHandleVector* c, SharedHandle* _Val)
	{
		uint last = (uint)(*(int*)((nint)c + 4));
		if ((int)last == *(int*)((nint)c + 8))
		{
			GrowAndInsertHandle(c, last, _Val);
		}
		else
		{
			EmplaceHandleSlot(c, _Val);
		}
	}

	internal unsafe static void ClearSharedHandleVector(SharedHandleVector* c)
	{
		TidyHandleVector(c);
	}

	/// <summary>
	/// Zeroes begin, end and capacity-end without freeing or releasing anything those words pointed
	/// to; afterwards GetSharedHandleCount reads 0.
	/// </summary>
	internal unsafe static SharedHandleVector* ResetSharedHandleVector(SharedHandleVector* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		*(int*)((nint)c + 8) = 0;
		return c;
	}

	internal unsafe static void ReleasePhysicalAddressRef(PhysicalAddressRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static PhysicalAddressRef* MoveAssignPhysicalAddressRef(PhysicalAddressRef* c, PhysicalAddressRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseNameRef(NameRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static NameRef* MoveAssignNameRef(NameRef* c, NameRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	/// <summary>
	/// On self-assignment it returns at once, so TidyString is never run on the string that
	/// AssignString would then read from.
	/// </summary>
	internal unsafe static StringValue* CopyAssignStringValue(StringValue* c, StringValue* _Right)
	{
		if (c == _Right)
		{
			return c;
		}
		TidyString(c);
		AssignString(c, _Right);
		return c;
	}

	internal unsafe static HandleSlot* ResetHandleSlot(HandleSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static IceServerSlot* ResetIceServerSlot(IceServerSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static PhoneNumberSlot* ResetPhoneNumberSlot(PhoneNumberSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static LocationSlot* ResetLocationSlot(LocationSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static CategorySlot* ResetCategorySlot(CategorySlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static TypeSlot* ResetTypeSlot(TypeSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseBalanceSlot(BalanceSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseHandleSlot(HandleSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseIceServerSlot(IceServerSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseMessageSlot(MessageSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleasePhoneNumberSlot(PhoneNumberSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseDirectorySlot(DirectorySlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseLocationSlot(LocationSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseCategorySlot(CategorySlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseTypeSlot(TypeSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	/// <summary>
	/// Exchanges both words between two slots, target first and count block second. No count
	/// changes, since each share simply moves to the other slot.
	/// </summary>
	internal unsafe static void SwapDataSlot(DataSlot* c, DataSlot* _Other)
	{
		Data* target = (Data*)(*(int*)c);
		*(int*)c = *(int*)_Other;
		*(int*)_Other = (int)target;
		_Ref_count_base* counter = (_Ref_count_base*)(*(int*)((nint)c + 4));
		*(int*)((nint)c + 4) = *(int*)((nint)_Other + 4);
		*(int*)((nint)_Other + 4) = (int)counter;
	}

	internal unsafe static void ReleaseDataHandleSlot(DataHandleSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	/// <summary>
	/// Returns the vector's own address typed as an allocator, so the allocator is treated as
	/// sitting at offset 0 of the vector.
	/// </summary>
	internal unsafe static Allocator* GetSharedHandleVectorAllocator(SharedHandleVector* c)
	{
		return (Allocator*)c;
	}

	internal unsafe static Allocator* GetSharedHandleVectorAllocatorView(SharedHandleVector* c)
	{
		return (Allocator*)c;
	}

	internal unsafe static void SwapPhysicalAddressRef(PhysicalAddressRef* c, PhysicalAddressRef* _Other)
	{
		PhysicalAddress* target = (PhysicalAddress*)(*(int*)c);
		*(int*)c = *(int*)_Other;
		*(int*)_Other = (int)target;
		_Ref_count_base* counter = (_Ref_count_base*)(*(int*)((nint)c + 4));
		*(int*)((nint)c + 4) = *(int*)((nint)_Other + 4);
		*(int*)((nint)_Other + 4) = (int)counter;
	}

	internal unsafe static void ReleaseSlotXs(SlotXs* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void SwapNameRef(NameRef* c, NameRef* _Other)
	{
		Name* target = (Name*)(*(int*)c);
		*(int*)c = *(int*)_Other;
		*(int*)_Other = (int)target;
		_Ref_count_base* counter = (_Ref_count_base*)(*(int*)((nint)c + 4));
		*(int*)((nint)c + 4) = *(int*)((nint)_Other + 4);
		*(int*)((nint)_Other + 4) = (int)counter;
	}

	internal unsafe static void ReleaseNameSlot(NameSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void SwapDataHandleSlot(DataHandleSlot* c, DataHandleSlot* _Right)
	{
		Data* target = (Data*)(*(int*)c);
		*(int*)c = *(int*)_Right;
		*(int*)_Right = (int)target;
		_Ref_count_base* counter = (_Ref_count_base*)(*(int*)((nint)c + 4));
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)((nint)_Right + 4) = (int)counter;
	}

	/// <summary>
	/// Same reinterpretation as GetSharedHandleVectorAllocator: the allocator is read from offset 0
	/// of the vector.
	/// </summary>
	internal unsafe static Allocator* CastZeroedVectorToAllocator(ZeroedVector* c)
	{
		return (Allocator*)c;
	}

	internal unsafe static Allocator* CastYhToYgView(ZeroedVector* c)
	{
		return (Allocator*)c;
	}

	/// <summary>
	/// Same two-step exchange as SwapDataSlot, with the first word read as a PhysicalAddress.
	/// </summary>
	internal unsafe static void SwapSlotXs(SlotXs* c, SlotXs* _Right)
	{
		PhysicalAddress* target = (PhysicalAddress*)(*(int*)c);
		*(int*)c = *(int*)_Right;
		*(int*)_Right = (int)target;
		_Ref_count_base* counter = (_Ref_count_base*)(*(int*)((nint)c + 4));
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)((nint)_Right + 4) = (int)counter;
	}

	internal unsafe static void SwapNameSlot(NameSlot* c, NameSlot* _Right)
	{
		Name* target = (Name*)(*(int*)c);
		*(int*)c = *(int*)_Right;
		*(int*)_Right = (int)target;
		_Ref_count_base* counter = (_Ref_count_base*)(*(int*)((nint)c + 4));
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)((nint)_Right + 4) = (int)counter;
	}

	/// <summary>
	/// These typed getters read only the first word of a handle and return it as the named object.
	/// They neither check for zero nor touch the count, so a reset handle yields a null pointer.
	/// </summary>
	internal unsafe static BusinessCategory* GetBusinessCategory(StringSlot* c)
	{
		return (BusinessCategory*)(*(int*)c);
	}

	internal unsafe static BusinessDirectoryItem* GetBusinessDirectoryItem(DirectoryItemRef* c)
	{
		return (BusinessDirectoryItem*)(*(int*)c);
	}

	internal unsafe static BusinessType* GetBusinessType(HandleRefH* c)
	{
		return (BusinessType*)(*(int*)c);
	}

	internal unsafe static BusinessLocation* GetBusinessLocation(HandleRef* c)
	{
		return (BusinessLocation*)(*(int*)c);
	}

	internal unsafe static Contact* GetContact(ContactRef* c)
	{
		return (Contact*)(*(int*)c);
	}

	internal unsafe static Data* GetData(DataSlot* c)
	{
		return (Data*)(*(int*)c);
	}

	internal unsafe static MessageItem* GetMessageItem(MessageItemRef* c)
	{
		return (MessageItem*)(*(int*)c);
	}

	internal unsafe static Name* GetName(NameRef* c)
	{
		return (Name*)(*(int*)c);
	}
}
