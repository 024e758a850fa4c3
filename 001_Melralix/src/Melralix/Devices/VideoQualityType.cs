namespace Melralix.Devices
{
	/// <summary>
	/// Image quality settings, numbered as the video processing amplifier interface numbers its
	/// properties.
	/// </summary>
	public enum VideoQualityType
	{
		Brightness = 0,
		Contrast,
		Hue,
		Saturation,
		Sharpness,
		Gamma,
		ColorEnable,
		WhiteBalance,
		BacklightCompensation,
		Gain
	}
}
