using System;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// Flat entry points of the engine's native half used by the audio and video links and the frames
/// they hand over. Callback setters take a function pointer made from a delegate that the caller
/// keeps alive; null unregisters it. The audio renderer's entry points stand in stubs/.
/// </summary>
internal partial class PInvoke {
    [DllImport("MelralixNative", EntryPoint="AudioLink_SetStartRecordingAudioCallback", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void  AudioLink_SetStartRecordingAudioCallback(void*  p0);
    [DllImport("MelralixNative", EntryPoint="AudioLink_SetStopRecordingAudioCallback", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void  AudioLink_SetStopRecordingAudioCallback(void*  p0);
    [DllImport("MelralixNative", EntryPoint="AudioLink_SetStartPlaybackAudioCallback", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void  AudioLink_SetStartPlaybackAudioCallback(void*  p0);
    [DllImport("MelralixNative", EntryPoint="AudioLink_SetStopPlaybackAudioCallback", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void  AudioLink_SetStopPlaybackAudioCallback(void*  p0);
    [DllImport("MelralixNative", EntryPoint="AudioLink_SetReceiveAudioPacketCallback", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void  AudioLink_SetReceiveAudioPacketCallback(void*  p0);
    /// <summary>
    /// Hands p1 bytes of captured audio at p0 to the engine, which copies them before returning.
    /// </summary>
    [DllImport("MelralixNative", EntryPoint="AudioLink_SendAudioPacket", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void  AudioLink_SendAudioPacket(IntPtr  p0, int  p1);
    [DllImport("MelralixNative", EntryPoint="AudioLink_SetAudioPrivacy", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void  AudioLink_SetAudioPrivacy([MarshalAs(UnmanagedType.U1)] bool  p0);
    [DllImport("MelralixNative", EntryPoint="VideoLink_SetCalculateCaptureSizeCallback", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void  VideoLink_SetCalculateCaptureSizeCallback(void*  p0);
    [DllImport("MelralixNative", EntryPoint="VideoLink_SetRemoteVideoPrivacyCallback", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void  VideoLink_SetRemoteVideoPrivacyCallback(void*  p0);
    [DllImport("MelralixNative", EntryPoint="VideoLink_SetDisplayFrameCallback", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void  VideoLink_SetDisplayFrameCallback(void*  p0);
    [DllImport("MelralixNative", EntryPoint="VideoLink_SetCaptureSizeCallback", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void  VideoLink_SetCaptureSizeCallback(void*  p0);
    [DllImport("MelralixNative", EntryPoint="VideoLink_SetPlaybackStatsCallback", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void  VideoLink_SetPlaybackStatsCallback(void*  p0);
    [DllImport("MelralixNative", EntryPoint="VideoLink_SetEncoderConfigurationCallback", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void  VideoLink_SetEncoderConfigurationCallback(void*  p0);
    [DllImport("MelralixNative", EntryPoint="VideoLink_SetKeyFrameRequestCallback", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void  VideoLink_SetKeyFrameRequestCallback(void*  p0);
    [DllImport("MelralixNative", EntryPoint="VideoLink_IsRecording", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool  VideoLink_IsRecording();
    /// <summary>
    /// Hands one captured frame of p1 by p2 pixels in colour space p3 to the encoder, which copies
    /// it before returning.
    /// </summary>
    [DllImport("MelralixNative", EntryPoint="VideoLink_SendFrame", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void  VideoLink_SendFrame(IntPtr  p0, int  p1, int  p2, int  p3);
    [DllImport("MelralixNative", EntryPoint="VideoLink_SetVideoPrivacy", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void  VideoLink_SetVideoPrivacy([MarshalAs(UnmanagedType.U1)] bool  p0);
    [DllImport("MelralixNative", EntryPoint="VideoLink_CaptureCapabilitiesChanged", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void  VideoLink_CaptureCapabilitiesChanged();
    /// <summary>
    /// Returns the pixels of the decoded frame buffer p0 and writes its width, height and colour
    /// space; the pixels stay valid until the frame is released.
    /// </summary>
    [DllImport("MelralixNative", EntryPoint="GetMelralixVideoFrame", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe byte*  GetMelralixVideoFrame(void*  p0, int*  p1, int*  p2, int*  p3);
    [DllImport("MelralixNative", EntryPoint="ReleaseMelralixVideoFrame", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void  ReleaseMelralixVideoFrame(uint  p0);
    [DllImport("MelralixNative", EntryPoint="delete", CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void  delete(void*  p0, uint  p1);
}
