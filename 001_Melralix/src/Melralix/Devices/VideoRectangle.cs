namespace Melralix.Devices
{
	/// <summary>
	/// The part of a source frame that is kept for a smaller frame: centred, of the smaller size.
	/// </summary>
	public class VideoRectangle
	{
		public int X;

		public int Y;

		public int Width;

		public int Height;

		public VideoRectangle(int sourceWidth, int sourceHeight, int width, int height)
		{
			X = (sourceWidth - width) / 2;
			Y = (sourceHeight - height) / 2;
			Width = width;
			Height = height;
		}
	}
}
