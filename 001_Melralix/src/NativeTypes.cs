/*
 * Declares C# shapes for native C++ types so managed code can hold typed pointers to them and, for
 * a few, read fields at fixed byte offsets. Every struct carries NativeCppClass. Most declare no
 * fields, which lets them name a pointer's target without exposing any of its contents. The
 * explicit-layout structs link to each other through pointer fields: container proxies to
 * container bases, deque records to blocks of SharedPointer2 pointers, SharedPointer2 to
 * vpe.Audio.Packet, and vector records to DeviceInformation. No methods are declared, so there is
 * no shared state and no required call order.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// A sequential struct with no fields still has a size of 1 byte in C#. Using sizeof on it, or
/// stepping a pointer to it, moves one byte, whatever the native object's real size. The same holds
/// for every empty struct in this file.
/// </summary>
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __std_exception_data { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct _AMMediaType { }
/// <summary>
/// Only offset 0 is declared, as a pointer to _Container_proxy, whose own f0 points back to a
/// _Container_base12. A maintainer can therefore walk from a base to its proxy and back.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct _Container_base12 {
    [FieldOffset(0x0)] internal _Container_proxy* f0;
}
/// <summary>
/// f4 sits right after f0 at offset 4, so this layout matches native memory only where pointers are
/// 4 bytes wide. The same rule applies to every explicit struct below that has a pointer at 0x0 and
/// another field at 0x4. Because f4 has the same type as the struct, proxies can be chained one to
/// the next until a null f4.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct _Container_proxy {
    [FieldOffset(0x0)] internal _Container_base12* f0;
    [FieldOffset(0x4)] internal _Container_proxy* f4;
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct _Cvtvec { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct _EXCEPTION_POINTERS { }
/// <summary>
/// Size = 16 fixes the struct at 16 bytes even though it declares no fields. Copying a _GUID by
/// value, or stepping a _GUID pointer, therefore moves a full 128-bit GUID rather than the 1 byte
/// an empty struct would get.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct _GUID { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct _Mbstatet { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct _RTL_CRITICAL_SECTION { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct _s__ThrowInfo { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct _SECURITY_ATTRIBUTES { }
/// <summary>
/// Only the nested type is shown here. The enclosing struct itself declares no fields.
/// </summary>
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct aa {
    /// <summary>
    /// Each enclosing struct in this file declares its own __clr_placement_new_t.
    /// aa.__clr_placement_new_t and ab.__clr_placement_new_t are therefore separate C# types, and
    /// one cannot be passed where the other is expected.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct ab {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct ac {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct ae {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct af {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct ag {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct ak {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct al {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct am {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct ao {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct aq {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct at {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct au {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct av {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
/// <summary>
/// An enum with no members still has int as its underlying type. Any int can be cast to it, and its
/// default value is 0.
/// </summary>
internal enum AVPixelFormat { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct ax {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct ay {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct az {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct ba {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct bb {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct bc {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct bd {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct be {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct bg {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct bi {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct bj {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct bk {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct bl {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct bn {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct bo {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct bq {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
/// <summary>
/// None of these nine types declares a field or a base type, so C# sees no link between a Callback
/// type, its Holder and its Impl. Turning a pointer to one into a pointer to another takes an
/// explicit cast.
/// </summary>
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CallbackA { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CallbackAHolder { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CallbackAImpl { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CallbackB { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CallbackBHolder { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CallbackBImpl { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CallbackC { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CallbackCHolder { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CallbackCImpl { }
/// <summary>
/// Fields start at 0x4 and no field covers bytes 0x0–0x3 or 0x8–0xB, so C# code reading this struct
/// never touches those bytes. With 4-byte pointers the last field ends at 0x1C (0x18 plus 4), which
/// gives a size of at least 28 bytes.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct CameraMediaBuffer {
    [FieldOffset(0x4)] internal uint f4;
    /// <summary>
    /// Being a byte*, fC advances one byte per step. For example, fC + 3 addresses the fourth byte
    /// after fC, and the uint at 0x10 follows the pointer directly.
    /// </summary>
    [FieldOffset(0xC)] internal byte* fC;
    [FieldOffset(0x10)] internal uint f10;
    /// <summary>
    /// f14 and f18 are untyped pointers. They must be cast to a concrete pointer type before they
    /// can be dereferenced or stepped.
    /// </summary>
    [FieldOffset(0x14)] internal void* f14;
    [FieldOffset(0x18)] internal void* f18;
}
/// <summary>
/// The layout is identical to CStaticMediaBuffer: a byte* at 0x4 and uints at 0x8 and 0xC. A
/// pointer to either can be reinterpreted as the other with every field landing at the same offset.
/// Bytes 0x0–0x3 carry no declared field.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct CBaseMediaBuffer {
    [FieldOffset(0x4)] internal byte* f4;
    [FieldOffset(0x8)] internal uint f8;
    [FieldOffset(0xC)] internal uint fC;
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct ContactRefVector { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CredentialRefVector { }
/// <summary>
/// The three fields here match CBaseMediaBuffer's offset for offset, so the same offset table
/// serves both types.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct CStaticMediaBuffer {
    [FieldOffset(0x4)] internal byte* f4;
    [FieldOffset(0x8)] internal uint f8;
    [FieldOffset(0xC)] internal uint fC;
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CstiServerInfo { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct d {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct DequeAllocator { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct DequeAllocatorHolder { }
/// <summary>
/// f4 is a pointer to SharedPointer2 pointers: dereferencing it once yields a SharedPointer2*, and
/// twice yields the 8-byte SharedPointer2 record. The three uints sit at 0x8, 0xC and 0x10, so with
/// 4-byte pointers the struct spans 0x14, or 20 bytes.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct DequeBase {
    [FieldOffset(0x0)] internal _Container_proxy* f0;
    [FieldOffset(0x4)] internal SharedPointer2** f4;
    [FieldOffset(0x8)] internal uint f8;
    [FieldOffset(0xC)] internal uint fC;
    [FieldOffset(0x10)] internal uint f10;
}
/// <summary>
/// The field list is the same as DequeBase, type for type and offset for offset. A pointer to one
/// can be cast to the other without moving any field.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct DequeIterator {
    [FieldOffset(0x0)] internal _Container_proxy* f0;
    [FieldOffset(0x4)] internal SharedPointer2** f4;
    [FieldOffset(0x8)] internal uint f8;
    [FieldOffset(0xC)] internal uint fC;
    [FieldOffset(0x10)] internal uint f10;
}
/// <summary>
/// DequeIteratorBase and DequeIteratorWrapper share this two-field layout: a _Container_base12
/// pointer at 0 and a uint at 4. That gives 8 bytes with 4-byte pointers.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct DequeIteratorBase {
    [FieldOffset(0x0)] internal _Container_base12* f0;
    [FieldOffset(0x4)] internal uint f4;
}
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct DequeIteratorWrapper {
    [FieldOffset(0x0)] internal _Container_base12* f0;
    [FieldOffset(0x4)] internal uint f4;
}
/// <summary>
/// The first 8 bytes match DequeBase and DequeIterator, but offsets 0x8 to 0x10 are typed void*
/// here instead of uint. With 4-byte pointers the same four bytes at, say, 0x8 read as an address
/// here and as a uint through DequeBase.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct DequeMapBase {
    [FieldOffset(0x0)] internal _Container_proxy* f0;
    [FieldOffset(0x4)] internal SharedPointer2** f4;
    [FieldOffset(0x8)] internal void* f8;
    [FieldOffset(0xC)] internal void* fC;
    [FieldOffset(0x10)] internal void* f10;
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct DequeSentinel { }
/// <summary>
/// Only offset 0x10 is declared, and it matches the offset and type of DequeBase.f10. Bytes 0x0–0xF
/// are not described to C#.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct DequeStorage {
    [FieldOffset(0x10)] internal uint f10;
}
/// <summary>
/// With no fields, DeviceInformation has a C# size of 1. Stepping any DeviceInformation* in the
/// Vector structs below therefore moves one byte per increment.
/// </summary>
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct DeviceInformation { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct DirectoryItemRef { }
/// <summary>
/// This enum is public while most types in this file are internal, so code outside the assembly can
/// use it. Like AVPixelFormat, it has no named members, an int base type and a default of 0.
/// </summary>
public enum EstiVideoCodec { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct f {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct g {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
/// <summary>
/// Two untyped pointers at 0 and 4 give an 8-byte struct when pointers are 4 bytes wide.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct HandleRef2 {
    [FieldOffset(0x0)] internal void* f0;
    [FieldOffset(0x4)] internal void* f4;
}
/// <summary>
/// Both fields are HandleRef2 pointers, so pointer arithmetic on them steps 8 bytes at a time with
/// 4-byte pointers. For example, if f0 is 0x1000 and f4 is 0x1018, then f4 - f0 in C# is 3, counted
/// in HandleRef2 units.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct HandleVectorBase {
    [FieldOffset(0x0)] internal HandleRef2* f0;
    [FieldOffset(0x4)] internal HandleRef2* f4;
}
/// <summary>
/// Only a uint at offset 4 is declared. No field covers bytes 0–3.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct HandleVectorHolder {
    [FieldOffset(0x4)] internal uint f4;
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct HINSTANCE__ { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct HKEY__ { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct HWND__ { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct i {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
/// <summary>
/// This struct is public, as are IAMVideoProcAmp, IDirect3DTexture9, IMFActivate, IstiCall and
/// std_shared_ptr_UIVideoFrameBuffer. Pointers to these types can therefore appear in signatures
/// visible outside the assembly, while the other types here are limited to it.
/// </summary>
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] public struct IAMCameraControl { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] public struct IAMVideoProcAmp { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IceServerRefVector { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IClientSession { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IDirect3D9 { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] public struct IDirect3DTexture9 { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IEnumWbemClassObject { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IMediaBuffer { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] public struct IMFActivate { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IMFAttributes { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IMFMediaBuffer { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IMFMediaEvent { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IMFMediaSource { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IMFMediaType { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IMFSample { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IMFSourceReader { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IMFSourceReaderCallback { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IMFTransform { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IMMDevice { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IMMDeviceEnumerator { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IPropertyStore { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IstiAudioInput { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IstiAudioOutput { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] public struct IstiCall { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IstiVideoInput { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IstiVideoOutput { }
/// <summary>
/// No members are declared on this struct, so C# cannot read or call anything through a pointer
/// typed with it without casting to another type.
/// </summary>
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IUnknown { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IVideophoneEngine { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IWbemClassObject { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IWbemLocator { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IWbemServices { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IWMResamplerProps { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct j {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct k {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct l {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct m {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct MessageItemRef { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct MFCallbackBridge { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct MidlFlags { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct MovablePair { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct n {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct NativeBlock { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct NativeHandle { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct o {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct PassThroughValue { }
/// <summary>
/// PlacementScopeA, B and C follow the same pattern as the short-named structs above. Each nested
/// __clr_placement_new_t is a type distinct from every other.
/// </summary>
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct PlacementScopeA {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct PlacementScopeB {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct PlacementScopeC {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct PointerArrayAllocator { }
/// <summary>
/// Both fields point to SharedPointer2 pointers, the same element type as DequeBase.f4. Stepping
/// either one moves one pointer width, which is 4 bytes where pointers are 4 bytes wide.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct PointerVectorIterator {
    [FieldOffset(0x0)] internal SharedPointer2** f0;
    [FieldOffset(0x4)] internal SharedPointer2** f4;
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct PrimaryObject { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct PrimaryRef { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct PrimarySlot { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct Progress { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct q {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct r {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct __clr_placement_new_t { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct RefCountBlockA { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct RefCountBlockB { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct RefCountBlockC { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct SecondaryObject { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct SecondaryRef { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct SecondarySlot { }
/// <summary>
/// SharedCountedPointerBase and SharedPointer share this layout: a _RTL_CRITICAL_SECTION pointer at
/// 0 and a std._Ref_count_base pointer at 4. Because _RTL_CRITICAL_SECTION declares no fields,
/// nothing behind f0 can be read from C#.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct SharedCountedPointerBase {
    [FieldOffset(0x0)] internal _RTL_CRITICAL_SECTION* f0;
    [FieldOffset(0x4)] internal std._Ref_count_base* f4;
}
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct SharedPointer {
    [FieldOffset(0x0)] internal _RTL_CRITICAL_SECTION* f0;
    [FieldOffset(0x4)] internal std._Ref_count_base* f4;
}
/// <summary>
/// This is the 8-byte record reached through DequeBase.f4, DequeMapBase.f4 and
/// PointerVectorIterator. A vpe.Audio.Packet pointer at 0 is followed by a uint at 4.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct SharedPointer2 {
    [FieldOffset(0x0)] internal vpe.Audio.Packet* f0;
    [FieldOffset(0x4)] internal uint f4;
}
/// <summary>
/// The layout is the same as SharedPointer2, so a pointer to one can be cast to the other with both
/// fields lining up.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct SharedPointerHolder {
    [FieldOffset(0x0)] internal vpe.Audio.Packet* f0;
    [FieldOffset(0x4)] internal uint f4;
}
/// <summary>
/// The nested MediaDirection is not the placement type the other structs nest. It is its own empty
/// type, reached as SstiConferenceParams.MediaDirection.
/// </summary>
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct SstiConferenceParams {
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct MediaDirection { }
}
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct SstiConferencePorts { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct SstiGeolocationUpdateLimitSettings { }
/// <summary>
/// Declared public with no fields, so outside code can name pointers to it but cannot read any of
/// its contents through C#.
/// </summary>
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] public struct std_shared_ptr_UIVideoFrameBuffer { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct StringStorage { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct SwsContext { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct SwsFilter { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct tagPROPVARIANT { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct tagSOLE_AUTHENTICATION_SERVICE { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct tagVARIANT { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct TargetObject { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct TargetRef { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct TargetSlot { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct type_info { }
[StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct VectorAllocator { }
/// <summary>
/// VectorAllocatorHolder, VectorAllocatorSource and VectorStorage all hold three DeviceInformation
/// pointers at 0, 4 and 8. That makes each 12 bytes with 4-byte pointers, and any one of them can
/// be reinterpreted as another.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct VectorAllocatorHolder {
    [FieldOffset(0x0)] internal DeviceInformation* f0;
    [FieldOffset(0x4)] internal DeviceInformation* f4;
    [FieldOffset(0x8)] internal DeviceInformation* f8;
}
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct VectorAllocatorSource {
    [FieldOffset(0x0)] internal DeviceInformation* f0;
    [FieldOffset(0x4)] internal DeviceInformation* f4;
    [FieldOffset(0x8)] internal DeviceInformation* f8;
}
/// <summary>
/// The first two fields match the three-pointer vector structs above, but offset 8 here is typed as
/// a VectorAllocator pointer rather than a DeviceInformation pointer.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct VectorIteratorBase {
    [FieldOffset(0x0)] internal DeviceInformation* f0;
    [FieldOffset(0x4)] internal DeviceInformation* f4;
    [FieldOffset(0x8)] internal VectorAllocator* f8;
}
/// <summary>
/// Two pointers to std.HandleRefH sit at 0 and 4. Their step size in pointer arithmetic is the C#
/// size of std.HandleRefH.
/// </summary>
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct VectorOfHandles {
    [FieldOffset(0x0)] internal std.HandleRefH* f0;
    [FieldOffset(0x4)] internal std.HandleRefH* f4;
}
[StructLayout(LayoutKind.Explicit)] [NativeCppClass] internal unsafe struct VectorStorage {
    [FieldOffset(0x0)] internal DeviceInformation* f0;
    [FieldOffset(0x4)] internal DeviceInformation* f4;
    [FieldOffset(0x8)] internal DeviceInformation* f8;
}

namespace ATL {
    /// <summary>
    /// Every type in the ATL namespace declares no fields, so each one only names a pointer target.
    /// Being in this namespace, ATL.CHandle and similar names stay distinct from any global type of
    /// the same name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct _ATL_WIN_MODULE70 { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct alp { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct alq { }
    /// <summary>
    /// WbemServicesPtr, WbemLocatorPtr and EnumWbemClassObjectPtr have no fields in C#. Holding one
    /// by value copies only the 1-byte empty struct, never a native pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct WbemServicesPtr { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct WbemLocatorPtr { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct NoAddRefReleaseWbemLocator { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct EnumWbemClassObjectPtr { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct NoAddRefReleaseEnumWbemClassObject { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct SimpleUShortArray { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct ana { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct anc { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct anf { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct anh { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct anj { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct anl { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct ann { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct anp { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct anr { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct ant { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct anv { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct anx { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct anz { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct aob { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct aod { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct aof { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct aoh { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct aoj { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct aol { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct aon { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct aop { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct aor { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct aot { }
    /// <summary>
    /// Like the rest of this namespace, the CAtl types here expose no fields or methods to managed
    /// code.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CAtlBaseModule { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CAtlComModule { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CAtlException { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CAtlReleaseManagedClassFactories { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CAtlTransactionManager { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CComCriticalSection { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CComVariant { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CHandle { }
    /// <summary>
    /// This is the last type in the ATL namespace. Like the others it has no fields, so its C# size
    /// is 1 byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CRegKey { }
}

namespace b { }

namespace Melralix.Codec.YUV { }

namespace Melralix.Codec.DirectX.File { }

namespace System.Runtime.InteropServices.CustomMarshalers { }
