namespace Melralix
{
    // Note: These values deal directly with Sip's interface for specifying the video codec.
    public enum VideoCodec
    {
        None,			// No video
        H263 = 2,
        H264,
        H265 = 8
        // Make sure that this numbering stays in sync with SMVideoCodec
    };
}
