// Stand-in for the engine's native audio renderer (WinAudioRenderer in MelralixNative), which is
// not in this repository and is not rebuilt here. It lets MFSpeaker be created, started and stopped
// on a PC without that library: it opens no audio endpoint, plays nothing and drops every packet
// it is handed. It keeps only whether it is started, in the byte the native renderer keeps it in.
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 0x40)] internal unsafe struct WinAudioRenderer {
    [FieldOffset(0x3C)] internal byte f3C;

    internal bool IsStarted() { fixed (WinAudioRenderer* p = &this) return Module1.IsCameraBufferLocked(p); }

    internal void Start() { f3C = 1; }

    internal void Stop() { f3C = 0; }

    /// <summary>
    /// It plays nothing, so it has no output format to report.
    /// </summary>
    internal AudioConfiguration GetAudioConfiguration() { return null; }
}

internal partial class PInvoke {
    internal static unsafe WinAudioRenderer* WinAudioRenderer_Create(char* deviceId)
    {
        return (WinAudioRenderer*)NativeMemory.AllocZeroed((nuint)sizeof(WinAudioRenderer));
    }

    internal static unsafe void WinAudioRenderer_ReceiveAudioPacket(WinAudioRenderer* renderer, IntPtr packet)
    {
    }
}
