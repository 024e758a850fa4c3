/*
 * Describes video capture sizes as bands, each with a width, a height, a bit rate and a macroblock
 * count taken from the pixel count. CanFlowUpTo and FlowDown compare a measured data rate and a
 * macroblock limit against a band to decide whether to move to it or leave it. The static
 * constructor builds four tables, each ordered from the smallest size to the largest. Two tables
 * use bit rates derived from the size, and two give the bit rates explicitly.
 */
using System;
using System.Runtime.InteropServices;
using global::System.Runtime.CompilerServices;

namespace Melralix
{
	public class CaptureSizeBand
	{
		public static CaptureSizeBand[] H264_4x3Bands;
		public static CaptureSizeBand[] H264_16x9Bands;
		public static CaptureSizeBand[] H265_4x3Bands;
		public static CaptureSizeBand[] H265_16x9Bands;
		public static int MIN_FRAME_RATE;
		public static int MAX_FRAME_RATE;
		private int _width;
		private int _height;
		private int _bitRate;
		private uint _macroblocks;
		private int _macroblocksPerSecond;

		/// <summary>
		/// Runs the size-only constructor first, so the macroblock count still comes from the size
		/// and only the derived bit rate is replaced. For example, 320x240 derives 128000, and the
		/// table below replaces it with 64000.
		/// </summary>
		public CaptureSizeBand(uint width, uint height, uint overrideBitRate) : this(width, height)
		{
			_bitRate = (int)overrideBitRate;
		}

		/// <summary>
		/// Field initializers run before any constructor body, so the bit rate formula below
		/// already sees 30 here.
		/// </summary>
		private int FRAME_RATE = 30;

		private int BIT_RATE_FACTOR = 18;

		private float MACROBLOCK_SIZE = 256f;

		/// <summary>
		/// Multiplier for the upper threshold in CanFlowUpTo: the rate must exceed 1.25 times the
		/// band's bit rate.
		/// </summary>
		private float BAND_SIZE = 1.25f;

		public CaptureSizeBand(uint width, uint height)
		{
			_width = (int)width;
			_height = (int)height;
			// The pixel count is multiplied as uint and then cast. For example, 320x240 gives
			// 76800, so the bit rate is 30 * 76800 / 18 = 128000 and the macroblock count is
			// ceil(76800 / 256) = 300.
			int val = (int)(width * height);
			_bitRate = FRAME_RATE * val / BIT_RATE_FACTOR;
			// Rounds up so leftover pixels count as a whole macroblock. 432x240 = 103680 pixels
			// divides evenly into 405.
			_macroblocks = (uint)(int)Math.Ceiling((float)val / MACROBLOCK_SIZE);
		}

		public int Width
		{
			get { return _width; }
			set { _width = value; }
		}

		public int Height
		{
			get { return _height; }
			set { _height = value; }
		}

		public int FrameRate => FRAME_RATE;

		public int BitRate
		{
			get { return _bitRate; }
			set { _bitRate = value; }
		}

		public uint Macroblocks
		{
			get { return _macroblocks; }
			set { _macroblocks = value; }
		}

		public int MacroblocksPerSecond
		{
			get { return _macroblocksPerSecond; }
			set { _macroblocksPerSecond = value; }
		}

		/// <summary>
		/// Considers the band only if the camera's current width, height and frame rate each reach
		/// the band's, with the frame rate compared against 30. A null camera or a smaller current
		/// mode returns false without checking rates.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		internal bool CanFlowUpTo(uint maxMacroblocks, int currentDataRate, global::Melralix.Devices.Camera camera)
		{
			if (camera == null)
			{
				return false;
			}

			if (camera.CurrentAttribute.Width >= _width && camera.CurrentAttribute.Height >= _height && camera.CurrentAttribute.FrameRate >= FRAME_RATE)
			{
				return CanFlowUpTo(maxMacroblocks, currentDataRate);
			}

			return false;
		}

		/// <summary>
		/// Returns false when the band needs more macroblocks than allowed. Otherwise it is true
		/// only when the rate strictly exceeds bit rate times 1.25. For example, a 128000 band
		/// needs more than 160000, so exactly 160000 fails.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CanFlowUpTo(uint maxMacroblocks, int currentDataRate)
		{
			if (_macroblocks > maxMacroblocks)
			{
				return false;
			}

			return (float)currentDataRate > (double)(float)_bitRate * (double)BAND_SIZE;
		}

		/// <summary>
		/// Mirror test of CanFlowUpTo: true when the band exceeds the macroblock limit, or when the
		/// rate falls below the bit rate itself. Rates from the bit rate up to 1.25 times it
		/// trigger neither test. For 320x240 that range is 128000 through 160000.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		internal bool FlowDown(uint maxMacroblocks, int currentDataRate)
		{
			if (_macroblocks > maxMacroblocks)
			{
				return true;
			}

			return currentDataRate < _bitRate;
		}

		/// <summary>
		/// Sets the frame rate bounds and fills the tables in ascending size. The explicit bit
		/// rates replace derived ones; for example, 960x720 derives 1152000 but gets 640000.
		/// Macroblock counts stay size-based in every table.
		/// </summary>
		static CaptureSizeBand()
		{
			MAX_FRAME_RATE = 30;
			MIN_FRAME_RATE = 24;
			global::System.Collections.Generic.List<global::Melralix.CaptureSizeBand> h264_4x3Bands = new global::System.Collections.Generic.List<global::Melralix.CaptureSizeBand>();
			h264_4x3Bands.Add(new global::Melralix.CaptureSizeBand(320u, 240u));
			h264_4x3Bands.Add(new global::Melralix.CaptureSizeBand(480u, 360u));
			h264_4x3Bands.Add(new global::Melralix.CaptureSizeBand(640u, 480u));
			h264_4x3Bands.Add(new global::Melralix.CaptureSizeBand(960u, 720u));
			H264_4x3Bands = h264_4x3Bands.ToArray();
			global::System.Collections.Generic.List<global::Melralix.CaptureSizeBand> h264_16x9Bands = new global::System.Collections.Generic.List<global::Melralix.CaptureSizeBand>();
			h264_16x9Bands.Add(new global::Melralix.CaptureSizeBand(432u, 240u));
			h264_16x9Bands.Add(new global::Melralix.CaptureSizeBand(640u, 360u));
			h264_16x9Bands.Add(new global::Melralix.CaptureSizeBand(864u, 480u));
			h264_16x9Bands.Add(new global::Melralix.CaptureSizeBand(1280u, 720u));
			H264_16x9Bands = h264_16x9Bands.ToArray();
			global::System.Collections.Generic.List<global::Melralix.CaptureSizeBand> h265_4x3Bands = new global::System.Collections.Generic.List<global::Melralix.CaptureSizeBand>();
			h265_4x3Bands.Add(new global::Melralix.CaptureSizeBand(320u, 240u, 64000u));
			h265_4x3Bands.Add(new global::Melralix.CaptureSizeBand(480u, 360u, 128000u));
			h265_4x3Bands.Add(new global::Melralix.CaptureSizeBand(640u, 480u, 192000u));
			h265_4x3Bands.Add(new global::Melralix.CaptureSizeBand(960u, 720u, 640000u));
			H265_4x3Bands = h265_4x3Bands.ToArray();
			global::System.Collections.Generic.List<global::Melralix.CaptureSizeBand> h265_16x9Bands = new global::System.Collections.Generic.List<global::Melralix.CaptureSizeBand>();
			h265_16x9Bands.Add(new global::Melralix.CaptureSizeBand(432u, 240u, 64000u));
			h265_16x9Bands.Add(new global::Melralix.CaptureSizeBand(640u, 360u, 128000u));
			h265_16x9Bands.Add(new global::Melralix.CaptureSizeBand(864u, 480u, 192000u));
			h265_16x9Bands.Add(new global::Melralix.CaptureSizeBand(1280u, 720u, 640000u));
			H265_16x9Bands = h265_16x9Bands.ToArray();
		}
	}
}
