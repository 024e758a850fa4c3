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
	internal unsafe static PassThroughValue* PassThroughEd(PassThroughValue* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void MoveTwo(MovablePair* c, MovablePair* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
	}

	internal unsafe static void* PlacementNew(uint __unnamed000, void* _Where, PlacementScopeA.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	internal unsafe static void ReleaseVe(NativeBuffer* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static NativeBuffer* MoveAssignVe(NativeBuffer* c, NativeBuffer* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseVa(TargetRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static ConfigurationSlot* ResetVf(ConfigurationSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseVb(CallbackAHolder* c)
	{
		TidyCallbackA((CallbackA*)c);
	}

	internal unsafe static void ReleaseVg(CallbackA* c)
	{
		TidyCallbackA(c);
	}

	internal unsafe static void ReleaseVf(ConfigurationSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseVh(TargetSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void SetVgHead(CallbackA* c, CallbackAImpl* _Ptr)
	{
		*(int*)((nint)c + 36) = (int)_Ptr;
	}

	internal unsafe static CallbackAImpl* GetVgHead(CallbackA* c)
	{
		return (CallbackAImpl*)(*(int*)((nint)c + 36));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsVgSelfLinked(CallbackA* c)
	{
		return *(int*)((nint)c + 36) == (int)c;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsVgEmpty(CallbackA* c)
	{
		return *(int*)((nint)c + 36) == 0;
	}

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

	internal unsafe static TargetObject* GetVaTarget(TargetRef* c)
	{
		return (TargetObject*)(*(int*)c);
	}

	internal unsafe static NativeBuffer* ReturnVeArg(NativeBuffer* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void MoveAssignVf(ConfigurationSlot* c, ConfigurationSlot* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
	}

	internal unsafe static CallbackA* ResetVgHead(CallbackA* c)
	{
		*(int*)((nint)c + 36) = 0;
		return c;
	}

	internal unsafe static TargetObject* GetVhTarget(TargetSlot* c)
	{
		return (TargetObject*)(*(int*)c);
	}

	internal unsafe static void FreeVk(RefCountBlockA* c, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
	{
		if (_Dealloc)
		{
			delete(c, 8u);
		}
	}

	internal unsafe static void* GetVkData(RefCountBlockA* c)
	{
		return (void*)((nint)c + 4);
	}

	internal unsafe static TargetRef* ReturnVaArg(TargetRef* _Arg)
	{
		return _Arg;
	}

	internal unsafe static CallbackAImpl* ReturnViArg(CallbackAImpl* c)
	{
		return c;
	}

	internal unsafe static TargetRef* MoveAssignVa(TargetRef* c, TargetRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static TargetSlot* ResetVh(TargetSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static TargetRef* ReturnVaArgAlt(TargetRef* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void MoveAssignVh(TargetSlot* c, TargetSlot* _Right)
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

	internal unsafe static void ReleaseWa(PrimaryRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseWf(ContactRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static ContactRef* MoveAssignWf(ContactRef* c, ContactRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static uint GetWgCount(ContactRefVector* c)
	{
		return (uint)(*(int*)((nint)c + 4) - *(int*)c >> 3);
	}

	internal unsafe static ContactRef* GetWgEnd(ContactRefVector* c)
	{
		return (ContactRef*)(*(int*)((nint)c + 4));
	}

	internal unsafe static ContactRef* GetWgBegin(ContactRefVector* c)
	{
		return (ContactRef*)(*(int*)c);
	}

	internal unsafe static void ReleaseVz(SecondaryRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static ContactSlot* ResetWh(ContactSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseWd(CallbackCHolder* c)
	{
		TidyCallbackC((CallbackC*)c);
	}

	internal unsafe static void ReleaseWb(CallbackBHolder* c)
	{
		TidyCallbackB((CallbackB*)c);
	}

	internal unsafe static void ReleaseWi(CallbackB* c)
	{
		TidyCallbackB(c);
	}

	internal unsafe static void ReleaseWj(CallbackC* c)
	{
		TidyCallbackC(c);
	}

	internal unsafe static void ReleaseWk(PrimarySlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseWhAlt(ContactSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseWl(SecondarySlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void SetWiHead(CallbackB* c, CallbackBImpl* _Ptr)
	{
		*(int*)((nint)c + 36) = (int)_Ptr;
	}

	internal unsafe static CallbackBImpl* GetWiHead(CallbackB* c)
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

	internal unsafe static void SetWjHead(CallbackC* c, CallbackCImpl* _Ptr)
	{
		*(int*)((nint)c + 36) = (int)_Ptr;
	}

	internal unsafe static CallbackCImpl* GetWjHead(CallbackC* c)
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

	internal unsafe static SecondaryObject* GetVzTarget(SecondaryRef* c)
	{
		return (SecondaryObject*)(*(int*)c);
	}

	internal unsafe static PrimaryObject* GetWaTarget(PrimaryRef* c)
	{
		return (PrimaryObject*)(*(int*)c);
	}

	internal unsafe static ContactRef* ReturnWfArg(ContactRef* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void MoveAssignWh(ContactSlot* c, ContactSlot* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
	}

	internal unsafe static CallbackB* ResetWi(CallbackB* c)
	{
		*(int*)((nint)c + 36) = 0;
		return c;
	}

	internal unsafe static CallbackC* ResetWj(CallbackC* c)
	{
		*(int*)((nint)c + 36) = 0;
		return c;
	}

	internal unsafe static PrimaryObject* GetWkTarget(PrimarySlot* c)
	{
		return (PrimaryObject*)(*(int*)c);
	}

	internal unsafe static SecondaryObject* GetWlTarget(SecondarySlot* c)
	{
		return (SecondaryObject*)(*(int*)c);
	}

	internal unsafe static void FreeWq(RefCountBlockB* c, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
	{
		if (_Dealloc)
		{
			delete(c, 8u);
		}
	}

	internal unsafe static void* GetWqData(RefCountBlockB* c)
	{
		return (void*)((nint)c + 4);
	}

	internal unsafe static void FreeWr(RefCountBlockC* c, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
	{
		if (_Dealloc)
		{
			delete(c, 8u);
		}
	}

	internal unsafe static void* GetWrData(RefCountBlockC* c)
	{
		return (void*)((nint)c + 4);
	}

	internal unsafe static SecondaryRef* ReturnVzArg(SecondaryRef* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PrimaryRef* ReturnWaArg(PrimaryRef* _Arg)
	{
		return _Arg;
	}

	internal unsafe static CallbackCImpl* ReturnWnArg(CallbackCImpl* c)
	{
		return c;
	}

	internal unsafe static CallbackBImpl* ReturnWmArg(CallbackBImpl* c)
	{
		return c;
	}

	internal unsafe static PrimaryRef* MoveAssignWa(PrimaryRef* c, PrimaryRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static SecondaryRef* MoveAssignVz(SecondaryRef* c, SecondaryRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static PrimarySlot* ResetWk(PrimarySlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static SecondarySlot* ResetWl(SecondarySlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static PrimaryRef* ReturnWaArgAlt(PrimaryRef* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void MoveAssignWk(PrimarySlot* c, PrimarySlot* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
	}

	internal unsafe static SecondaryRef* ReturnVzArgAlt(SecondaryRef* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void MoveAssignWl(SecondarySlot* c, SecondarySlot* _Right)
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

	internal unsafe static void NoOpRefCount(_Ref_count_base* c)
	{
	}

	internal unsafe static void* GetNullRefTarget(_Ref_count_base* c, type_info* A_0)
	{
		return null;
	}

	internal unsafe static _Ref_count_base* InitRefCounts(_Ref_count_base* c)
	{
		*(int*)((nint)c + 4) = 1;
		*(int*)((nint)c + 8) = 1;
		return c;
	}

	internal unsafe static void ResizeStringFill(StringValue* c, uint _New_size, sbyte _Ch)
	{
		sbyte* buffer;
		uint size = (uint)(*(int*)((nint)c + 16));
		if (_New_size <= size)
		{
			*(int*)((nint)c + 16) = (int)_New_size;
			buffer = (sbyte*)c;
			if ((uint)(*(int*)((nint)c + 20)) >= 16u)
			{
				buffer = (sbyte*)(*(int*)c);
			}
			*(sbyte*)((long)buffer + (long)(ulong)_New_size) = 0;
		}
		else
		{
			AppendFill(c, _New_size - size, _Ch);
		}
	}

	internal unsafe static uint GetStringSize(StringValue* c)
	{
		return (uint)(*(int*)((nint)c + 16));
	}

	internal unsafe static sbyte* GetStringCharAt(StringValue* c, uint _Off)
	{
		sbyte* buffer = (sbyte*)c;
		if ((uint)(*(int*)((nint)c + 20)) >= 16u)
		{
			buffer = (sbyte*)(*(int*)c);
		}
		return buffer + (long)(ulong)_Off;
	}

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

	internal unsafe static Contact* ResetContact(Contact* c)
	{
		*(int*)c = 0;
		DataSlot* slot = (DataSlot*)((nint)c + 4);
		*(int*)slot = 0;
		*(int*)((nint)slot + 4) = 0;
		return c;
	}

	internal unsafe static DataSlot* ResetXo(DataSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static DataHandleSlot* ResetXp(DataHandleSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static NameRef* ResetXj(NameRef* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static NameSlot* ResetXq(NameSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static PhysicalAddressRef* ResetXr(PhysicalAddressRef* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static SlotXs* ResetXs(SlotXs* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseContact(Contact* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4 + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static PhoneNumber* ReleasePhoneNumber(PhoneNumber* c)
	{
		ReleaseString((StringValue*)((nint)c + 4));
		return c;
	}

	internal unsafe static void ReleaseXn(CallBalanceRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseXm(CredentialRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static CredentialRef* MoveAssignXm(CredentialRef* c, CredentialRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseXt(IceServerRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseXl(MessageItemRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseXk(SharedHandle* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static SharedHandle* MoveAssignXk(SharedHandle* c, SharedHandle* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseXg(DirectoryItemRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseXi(HandleRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static HandleRef* MoveAssignXi(HandleRef* c, HandleRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseXf(StringSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static StringSlot* MoveAssignXf(StringSlot* c, StringSlot* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseXh(HandleRefH* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static HandleRefH* MoveAssignXh(HandleRefH* c, HandleRefH* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static CredentialRef* GetXuEnd(CredentialRefVector* c)
	{
		return (CredentialRef*)(*(int*)((nint)c + 4));
	}

	internal unsafe static CredentialRef* GetXuBegin(CredentialRefVector* c)
	{
		return (CredentialRef*)(*(int*)c);
	}

	internal unsafe static IceServerRef* GetXvEnd(IceServerRefVector* c)
	{
		return (IceServerRef*)(*(int*)((nint)c + 4));
	}

	internal unsafe static IceServerRef* GetXvBegin(IceServerRefVector* c)
	{
		return (IceServerRef*)(*(int*)c);
	}

	internal unsafe static void ReleaseXo(DataSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static DataSlot* MoveAssignXo(DataSlot* c, DataSlot* _Right)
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

	internal unsafe static HandleVector* CopyAssignNo(HandleVector* c, HandleVector* _Right)
	{
		if (c == _Right)
		{
			return c;
		}
		forward_iterator_tag _Tag = default(forward_iterator_tag);
		InsertStringRange(c, (StringValue*)(*(int*)_Right), (StringValue*)(*(int*)((nint)_Right + 4)), _Tag);
		return c;
	}

	internal unsafe static void PushBackNo(HandleVector* c, StringValue* _Val)
	{
		AppendNo(c, _Val);
	}

	internal unsafe static void AppendNo(HandleVector* c, StringValue* _Val)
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

	internal unsafe static HandleVector* ResetNo(HandleVector* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		*(int*)((nint)c + 8) = 0;
		return c;
	}

	internal unsafe static SharedHandle* GetXwAt(SharedHandleVector* c, uint _Pos)
	{
		return (SharedHandle*)((int)(_Pos * 8) + *(int*)c);
	}

	internal unsafe static uint GetXwCount(SharedHandleVector* c)
	{
		return (uint)(*(int*)((nint)c + 4) - *(int*)c >> 3);
	}

	internal unsafe static SharedHandleVector* CopyAssignXw(SharedHandleVector* c, SharedHandleVector* _Right)
	{
		if (c == _Right)
		{
			return c;
		}
		forward_iterator_tag _Tag = default(forward_iterator_tag);
		InsertHandleRange(c, (SharedHandle*)(*(int*)_Right), (SharedHandle*)(*(int*)((nint)_Right + 4)), _Tag);
		return c;
	}

	internal unsafe static void PushBackXw(SharedHandleVector* c, SharedHandle* _Val)
	{
		AppendXw(c, _Val);
	}

	internal unsafe static void AppendXw(SharedHandleVector* c, SharedHandle* _Val)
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

	internal unsafe static void ClearXw(SharedHandleVector* c)
	{
		TidyHandleVector(c);
	}

	internal unsafe static SharedHandleVector* ResetXw(SharedHandleVector* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		*(int*)((nint)c + 8) = 0;
		return c;
	}

	internal unsafe static void ReleaseXrAlt(PhysicalAddressRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static PhysicalAddressRef* MoveAssignXr(PhysicalAddressRef* c, PhysicalAddressRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseXjAlt(NameRef* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static NameRef* MoveAssignXj(NameRef* c, NameRef* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)_Right = 0;
		*(int*)((nint)_Right + 4) = 0;
		return c;
	}

	internal unsafe static StringValue* CopyAssignFp(StringValue* c, StringValue* _Right)
	{
		if (c == _Right)
		{
			return c;
		}
		TidyString(c);
		AssignString(c, _Right);
		return c;
	}

	internal unsafe static HandleSlot* ResetXx(HandleSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static IceServerSlot* ResetXy(IceServerSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static PhoneNumberSlot* ResetXz(PhoneNumberSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static LocationSlot* ResetYa(LocationSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static CategorySlot* ResetYb(CategorySlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static TypeSlot* ResetYc(TypeSlot* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		return c;
	}

	internal unsafe static void ReleaseYd(BalanceSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseXx(HandleSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseXy(IceServerSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseYe(MessageSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseXz(PhoneNumberSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseYf(DirectorySlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseYa(LocationSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseYb(CategorySlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void ReleaseYc(TypeSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void SwapXo(DataSlot* c, DataSlot* _Other)
	{
		Data* target = (Data*)(*(int*)c);
		*(int*)c = *(int*)_Other;
		*(int*)_Other = (int)target;
		_Ref_count_base* counter = (_Ref_count_base*)(*(int*)((nint)c + 4));
		*(int*)((nint)c + 4) = *(int*)((nint)_Other + 4);
		*(int*)((nint)_Other + 4) = (int)counter;
	}

	internal unsafe static void ReleaseXp(DataHandleSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static Allocator* CastXwToYg(SharedHandleVector* c)
	{
		return (Allocator*)c;
	}

	internal unsafe static Allocator* CastXwToYgView(SharedHandleVector* c)
	{
		return (Allocator*)c;
	}

	internal unsafe static void SwapXr(PhysicalAddressRef* c, PhysicalAddressRef* _Other)
	{
		PhysicalAddress* target = (PhysicalAddress*)(*(int*)c);
		*(int*)c = *(int*)_Other;
		*(int*)_Other = (int)target;
		_Ref_count_base* counter = (_Ref_count_base*)(*(int*)((nint)c + 4));
		*(int*)((nint)c + 4) = *(int*)((nint)_Other + 4);
		*(int*)((nint)_Other + 4) = (int)counter;
	}

	internal unsafe static void ReleaseXs(SlotXs* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void SwapXj(NameRef* c, NameRef* _Other)
	{
		Name* target = (Name*)(*(int*)c);
		*(int*)c = *(int*)_Other;
		*(int*)_Other = (int)target;
		_Ref_count_base* counter = (_Ref_count_base*)(*(int*)((nint)c + 4));
		*(int*)((nint)c + 4) = *(int*)((nint)_Other + 4);
		*(int*)((nint)_Other + 4) = (int)counter;
	}

	internal unsafe static void ReleaseXq(NameSlot* c)
	{
		uint rep = (uint)(*(int*)((nint)c + 4));
		if (rep != 0)
		{
			DecrementRefCount(rep);
		}
	}

	internal unsafe static void SwapXp(DataHandleSlot* c, DataHandleSlot* _Right)
	{
		Data* target = (Data*)(*(int*)c);
		*(int*)c = *(int*)_Right;
		*(int*)_Right = (int)target;
		_Ref_count_base* counter = (_Ref_count_base*)(*(int*)((nint)c + 4));
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)((nint)_Right + 4) = (int)counter;
	}

	internal unsafe static Allocator* CastYhToYg(ZeroedVector* c)
	{
		return (Allocator*)c;
	}

	internal unsafe static Allocator* CastYhToYgView(ZeroedVector* c)
	{
		return (Allocator*)c;
	}

	internal unsafe static void SwapXs(SlotXs* c, SlotXs* _Right)
	{
		PhysicalAddress* target = (PhysicalAddress*)(*(int*)c);
		*(int*)c = *(int*)_Right;
		*(int*)_Right = (int)target;
		_Ref_count_base* counter = (_Ref_count_base*)(*(int*)((nint)c + 4));
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)((nint)_Right + 4) = (int)counter;
	}

	internal unsafe static void SwapXq(NameSlot* c, NameSlot* _Right)
	{
		Name* target = (Name*)(*(int*)c);
		*(int*)c = *(int*)_Right;
		*(int*)_Right = (int)target;
		_Ref_count_base* counter = (_Ref_count_base*)(*(int*)((nint)c + 4));
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)((nint)_Right + 4) = (int)counter;
	}

	internal unsafe static BusinessCategory* GetXfTarget(StringSlot* c)
	{
		return (BusinessCategory*)(*(int*)c);
	}

	internal unsafe static BusinessDirectoryItem* GetXgTarget(DirectoryItemRef* c)
	{
		return (BusinessDirectoryItem*)(*(int*)c);
	}

	internal unsafe static BusinessType* GetXhTarget(HandleRefH* c)
	{
		return (BusinessType*)(*(int*)c);
	}

	internal unsafe static BusinessLocation* GetXiTarget(HandleRef* c)
	{
		return (BusinessLocation*)(*(int*)c);
	}

	internal unsafe static Contact* GetWfTarget(ContactRef* c)
	{
		return (Contact*)(*(int*)c);
	}

	internal unsafe static Data* GetXoTarget(DataSlot* c)
	{
		return (Data*)(*(int*)c);
	}

	internal unsafe static MessageItem* GetXlTarget(MessageItemRef* c)
	{
		return (MessageItem*)(*(int*)c);
	}

	internal unsafe static Name* GetXjTarget(NameRef* c)
	{
		return (Name*)(*(int*)c);
	}
}
