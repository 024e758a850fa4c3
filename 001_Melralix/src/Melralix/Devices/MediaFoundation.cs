/*
 * Calls COM and Media Foundation objects directly through their function tables, without managed
 * wrappers. Slots reads an object's table; each other helper picks a slot, casts it to the
 * matching signature and passes keys by address. One shared table maps VideoFormat values to and
 * from Media Foundation subtypes in both directions.
 */
using System;

namespace Melralix.Devices
{
	/// <summary>
	/// COM and Media Foundation helpers for the device classes: the vtable of a COM object, its
	/// release, and the attribute keys and identifiers they use.
	/// </summary>
	internal static unsafe class MediaFoundation
	{
		public const uint MF_VERSION = 0x00020070;

		public const uint MF_SOURCE_READER_FIRST_VIDEO_STREAM = 0xFFFFFFFC;

		public static readonly Guid MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE = new Guid("c60ac5fe-252a-478f-a0ef-bc8fa5f7cad3");

		public static readonly Guid MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_GUID = new Guid("8ac3587a-4ae7-42d8-99e0-0a6013eef90f");

		public static readonly Guid MF_DEVSOURCE_ATTRIBUTE_FRIENDLY_NAME = new Guid("60d0e559-52f8-4fa2-bbce-acdb34a8ec01");

		public static readonly Guid MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_SYMBOLIC_LINK = new Guid("58f0aad8-22bf-4f8a-bb3d-d2c4978c6e2f");

		public static readonly Guid MF_SOURCE_READER_ENABLE_ADVANCED_VIDEO_PROCESSING = new Guid("0f81da2c-b537-4672-a8b2-a681b17307a3");

		public static readonly Guid MF_MT_MAJOR_TYPE = new Guid("48eba18e-f8c9-4687-bf11-0a74c9f96a8f");

		public static readonly Guid MF_MT_SUBTYPE = new Guid("f7e34c9a-42e8-4714-b74b-cb29d72c35e5");

		public static readonly Guid MF_MT_FRAME_SIZE = new Guid("1652c33d-d6b2-4012-b834-72030849a37d");

		public static readonly Guid MF_MT_FRAME_RATE = new Guid("c459a2e8-3d2c-4e44-b132-fee5156c7bb0");

		public static readonly Guid MFMediaType_Video = new Guid("73646976-0000-0010-8000-00aa00389b71");

		public static readonly Guid IID_IMFMediaSource = new Guid("279a808d-aec7-40c8-9c6b-a6b492c78a66");

		public static readonly Guid IID_IMFTransform = new Guid("bf94c121-5b05-4e6f-8000-ba598961414d");

		public static readonly Guid IID_IAMCameraControl = new Guid("c6e13370-30ac-11d0-a18c-00a0c9118956");

		public static readonly Guid IID_IAMVideoProcAmp = new Guid("c6e13360-30ac-11d0-a18c-00a0c9118956");

		public static readonly Guid IID_ISpecifyPropertyPages = new Guid("b196b28b-bab4-101a-b69c-00aa00341d07");

		public static readonly Guid CLSID_CMJPEGDecoderMFT = new Guid("cb17e772-e1cc-4633-8450-5617af577905");

		/// <summary>
		/// The Media Foundation subtype of a format: its FourCC (or D3D format number) in the first
		/// field of the video subtype base GUID.
		/// </summary>
		public static Guid Subtype(VideoFormat format)
		{
			// Scans the whole table, so the last matching entry wins. A format missing from the
			// table puts code 0 in the first field.
			uint code = 0;
			foreach (var entry in Formats)
			{
				if (entry.Item2 == format)
				{
					code = entry.Item1;
				}
			}
			return new Guid(code, 0x0000, 0x0010, 0x80, 0x00, 0x00, 0xaa, 0x00, 0x38, 0x9b, 0x71);
		}

		public static VideoFormat Format(Guid subtype)
		{
			// The first four bytes of a Guid hold its first field, so this reads the code back out
			// for the table lookup.
			uint code = *(uint*)&subtype;
			foreach (var entry in Formats)
			{
				if (entry.Item1 == code)
				{
					return entry.Item2;
				}
			}
			return VideoFormat.VideoFormat_Unknown;
		}

		private static uint FourCC(string code)
		{
			// Packs the first character into the low byte, so "NV12" gives 0x3231564E.
			return (uint)(code[0] | code[1] << 8 | code[2] << 16 | code[3] << 24);
		}

		/// <summary>
		/// Codes paired with formats. The last two entries are plain numbers rather than packed
		/// characters.
		/// </summary>
		private static readonly Tuple<uint, VideoFormat>[] Formats =
		{
			Tuple.Create(FourCC("I420"), VideoFormat.VideoFormat_I420),
			Tuple.Create(FourCC("YUY2"), VideoFormat.VideoFormat_YUY2),
			Tuple.Create(FourCC("NV12"), VideoFormat.VideoFormat_NV12),
			Tuple.Create(FourCC("NV21"), VideoFormat.NV21),
			Tuple.Create(FourCC("MJPG"), VideoFormat.VideoFormat_MJPG),
			Tuple.Create(FourCC("UYVY"), VideoFormat.VideoFormat_UYVY),
			Tuple.Create(FourCC("YV12"), VideoFormat.VideoFormat_YV12),
			Tuple.Create(FourCC("H264"), VideoFormat.VideoFormat_H264),
			Tuple.Create(20u, VideoFormat.VideoFormat_RGB24),
			Tuple.Create(22u, VideoFormat.VideoFormat_RGB32),
		};

		public static void** Slots(void* comObject)
		{
			// A COM object begins with a pointer to its function table, and this returns that
			// table.
			return *(void***)comObject;
		}

		public static void Release(void* comObject)
		{
			// A null pointer is skipped, so callers can release objects they never obtained.
			if (comObject != null)
			{
				((delegate* unmanaged[Stdcall]<void*, uint>)Slots(comObject)[2])(comObject);
			}
		}

		public static int QueryInterface(void* comObject, Guid iid, void** result)
		{
			// The ID is a by-value copy, and its address is what the call takes.
			return ((delegate* unmanaged[Stdcall]<void*, Guid*, void**, int>)Slots(comObject)[0])(comObject, &iid, result);
		}

		public static int SetGUID(void* attributes, Guid key, Guid value)
		{
			return ((delegate* unmanaged[Stdcall]<void*, Guid*, Guid*, int>)Slots(attributes)[24])(attributes, &key, &value);
		}

		public static int SetUINT32(void* attributes, Guid key, uint value)
		{
			return ((delegate* unmanaged[Stdcall]<void*, Guid*, uint, int>)Slots(attributes)[21])(attributes, &key, value);
		}

		public static int SetUINT64(void* attributes, Guid key, ulong value)
		{
			return ((delegate* unmanaged[Stdcall]<void*, Guid*, ulong, int>)Slots(attributes)[22])(attributes, &key, value);
		}

		public static ulong GetUINT64(void* attributes, Guid key)
		{
			ulong value = 0;
			((delegate* unmanaged[Stdcall]<void*, Guid*, ulong*, int>)Slots(attributes)[8])(attributes, &key, &value);
			return value;
		}

		public static Guid GetGUID(void* attributes, Guid key)
		{
			Guid value = Guid.Empty;
			((delegate* unmanaged[Stdcall]<void*, Guid*, Guid*, int>)Slots(attributes)[10])(attributes, &key, &value);
			return value;
		}

		public static string GetString(void* attributes, Guid key)
		{
			char* value = null;
			uint length;
			((delegate* unmanaged[Stdcall]<void*, Guid*, char**, uint*, int>)Slots(attributes)[13])(attributes, &key, &value, &length);
			// The returned text is copied into a managed string, then the native copy is freed.
			// The length output is not used.
			string result = new string(value);
			Module1.CoTaskMemFree(value);
			return result;
		}

		/// <summary>
		/// A new video media type of the given subtype and frame size.
		/// </summary>
		public static IMFMediaType* CreateVideoType(VideoFormat format, int width, int height)
		{
			IMFMediaType* mediaType = null;
			Module1.MFCreateMediaType(&mediaType);
			SetGUID(mediaType, MF_MT_MAJOR_TYPE, MFMediaType_Video);
			SetGUID(mediaType, MF_MT_SUBTYPE, Subtype(format));
			// Width goes in the high 32 bits and height in the low 32, so 1280 by 720 gives (1280
			// << 32) | 720.
			SetUINT64(mediaType, MF_MT_FRAME_SIZE, (ulong)(uint)width << 32 | (uint)height);
			// The caller owns the new type and releases it, as Start does.
			return mediaType;
		}
	}
}
