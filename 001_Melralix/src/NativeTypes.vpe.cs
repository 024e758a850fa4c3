/*
 * Declares empty, sequentially laid out value types marked as native C++ classes, which lets
 * managed code name these types, for example as pointer targets, without knowing their fields.
 * None of them declares a member, so nothing about their contents can be read on the managed side.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace vpe {
    /// <summary>
    /// With no fields declared, the sequential layout has nothing to order, and each type has the
    /// one-byte size C# gives an empty struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct afi { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct afj { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct afk { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct aie { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct BusinessCategory { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct BusinessDirectoryItem { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct BusinessLocation { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct BusinessType { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CallBalance { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct CallHistoryItem { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct Configuration { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct Contact { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct Credential { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct Data { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct IceServer { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct MessageItem { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct Name { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct nv { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct PhoneNumber { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct PhysicalAddress { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct pk { }
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct pl { }
}

namespace vpe.Audio {
    /// <summary>
    /// Packet sits in its own nested namespace, so code names it as vpe.Audio.Packet, apart from
    /// the types above.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] [NativeCppClass] internal struct Packet { }
}

namespace vpe.rue { }
