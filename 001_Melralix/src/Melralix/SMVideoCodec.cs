namespace Melralix
{
    public enum SMVideoCodec
    {
        // No video
        None,			
        H263 = VideoCodec.H263,
        H264,
        H265 = VideoCodec.H265,

        // Make sure that this numbering stays in sync with the CstVideoProfile
        // codec id's.
    };
}
