namespace Melralix.Devices
{
	/// <summary>
	/// Enumeration of formats. 
	/// NOTE: These frame formats still need to be standardized as to which formats we support, 
	/// while at the same time still being able to add new video codecs.
	/// </summary>
	public enum VideoFormat
	{
		VideoFormat_I420 = 0,
		VideoFormat_YUY2,
		VideoFormat_RGB24,
		VideoFormat_NV12,
		VideoFormat_MJPG,
		VideoFormat_H263,
		VideoFormat_H264,
		VideoFormat_H264_ES,
		VideoFormat_HEVC,               // See https://docs.microsoft.com/en-us/windows/win32/medfound/subtype-guids
		VideoFormat_HEVC_ES,            //      for more information regarding the different enum values.
		VideoFormat_RGB32,
		VideoFormat_RGB8,
		VideoFormat_RGB555,
		VideoFormat_RGB565,
		VideoFormat_ARGB32,
		VideoFormat_AI44,
		VideoFormat_AYUV,
		VideoFormat_NV11,
		VideoFormat_UYVY,
		VideoFormat_Y41P,
		VideoFormat_Y41T,
		VideoFormat_Y42T,
		VideoFormat_YV12,
		VideoFormat_P010,
		VideoFormat_P016,
		VideoFormat_P210,
		VideoFormat_P216,
		VideoFormat_v210,
		VideoFormat_v216,
		VideoFormat_v410,
		VideoFormat_Y210,
		VideoFormat_Y216,
		VideoFormat_Y410,
		VideoFormat_Y416,
		VideoFormat_DV25,
		VideoFormat_DV50,
		VideoFormat_DVC,
		VideoFormat_DVH1,
		VideoFormat_DVHD,
		VideoFormat_DVSD,
		VideoFormat_DVSL,
		VideoFormat_M4S2,
		VideoFormat_MP43,
		VideoFormat_MP4S,
		VideoFormat_MP4V,
		VideoFormat_MPEG2,
		VideoFormat_MPG1,
		VideoFormat_MSS1,
		VideoFormat_MSS2,
		VideoFormat_WMV1,
		VideoFormat_WMV2,
		VideoFormat_WMV3,
		VideoFormat_WVC1,
        VideoFormat_420O,
		VideoFormat_Unknown
	}
}
