using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/*
 * The data the engine hands to a signal's callback: the request it answers and the result, each
 * as a handle to the managed object.
 */
namespace std
{
	[StructLayout(LayoutKind.Sequential)]
	[NativeCppClass]
	public struct VaValue
	{
		public GCHandle RequestId;
		public GCHandle Result;
	}

	[StructLayout(LayoutKind.Sequential)]
	[NativeCppClass]
	public struct MissedCallCountResult
	{
		public GCHandle RequestId;
		public GCHandle Result;
	}

	[StructLayout(LayoutKind.Sequential)]
	[NativeCppClass]
	public struct BusinessCategoryResult
	{
		public GCHandle RequestId;
		public GCHandle Result;
	}

	[StructLayout(LayoutKind.Sequential)]
	[NativeCppClass]
	public struct DirectoryItemResult
	{
		public GCHandle RequestId;
		public GCHandle Result;
	}

	[StructLayout(LayoutKind.Sequential)]
	[NativeCppClass]
	public struct BusinessTypeResult
	{
		public GCHandle RequestId;
		public GCHandle Result;
	}

	[StructLayout(LayoutKind.Sequential)]
	[NativeCppClass]
	public struct CallBalanceResult
	{
		public GCHandle RequestId;
		public GCHandle Result;
	}

	[StructLayout(LayoutKind.Sequential)]
	[NativeCppClass]
	public struct MessageItemResult
	{
		public GCHandle RequestId;
		public GCHandle Result;
	}

	[StructLayout(LayoutKind.Sequential)]
	[NativeCppClass]
	public struct RnValue
	{
		public GCHandle RequestId;
		public GCHandle Result;
	}

	[StructLayout(LayoutKind.Sequential)]
	[NativeCppClass]
	public struct RoValue
	{
		public GCHandle RequestId;
		public GCHandle Result;
	}

	[StructLayout(LayoutKind.Sequential)]
	[NativeCppClass]
	public struct MarshaledCallbackData
	{
		public GCHandle RequestId;
		public GCHandle Result;
	}

	/// <summary>
	/// A call signal: which call, what happened to it, and the ring count where one goes with it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	[NativeCppClass]
	public unsafe struct PinnedCallbackData
	{
		public IstiCall* Call;
		public Melralix.EngineSignal Signal;
		public int Value;
	}
}

[StructLayout(LayoutKind.Sequential)]
[NativeCppClass]
public unsafe struct SstiTextMsg
{
	public IstiCall* Call;
	public GCHandle Text;
}

[StructLayout(LayoutKind.Sequential)]
[NativeCppClass]
public struct CstiSignalConnection
{
}
