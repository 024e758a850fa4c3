namespace Melralix.Devices
{
	/// <summary>
	/// One capture mode a camera offers: frame size, frame rate and pixel format.
	/// </summary>
	public class CameraAttributes
	{
		public int Width { get; set; }

		public int Height { get; set; }

		public int FrameRate { get; set; }

		public VideoFormat VideoFormat { get; set; }

		/// <summary>
		/// Index of the camera's native media type that gives this mode.
		/// </summary>
		internal uint MediaTypeIndex;

		public CameraAttributes(int width, int height, int frameRate, VideoFormat videoFormat)
		{
			Width = width;
			Height = height;
			FrameRate = frameRate;
			VideoFormat = videoFormat;
		}
	}
}
