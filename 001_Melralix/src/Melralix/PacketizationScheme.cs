namespace Melralix
{
    public enum PacketizationScheme
    {
        // Unrecognized/unsupported codec
        Unknown,    

            /// Microsoft H.263+ 
            /// Not currently in use, but leaving in to preserve enum values
            H263Microsoft,  

            /// H.263+ packetizing scheme
            H263Rfc2190,

            /// H.263++ packetizing scheme
            H263Rfc2429,

            /// H.264 single NAL packetizing scheme
            H264SingleNal,
            /// <summary>
            /// Multiple NALs, non-interleaved mode (modes 0/1)
            /// </summary>
            H264NonIinterleaved,
            /// <summary>
            /// Multiple NALs, interleaved mode (mode 2)
            /// </summary>
            H264Interleaved

    };
}
