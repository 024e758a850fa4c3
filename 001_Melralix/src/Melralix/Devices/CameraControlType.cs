namespace Melralix.Devices
{
	/// <summary>
	/// Camera controls, numbered as the camera control interface numbers its properties.
	/// </summary>
	public enum CameraControlType
	{
		Pan = 0,
		Tilt,
		Roll,
		Zoom,
		Exposure,
		Iris,
		Focus,
		AutoExposurePriority = 19
	}
}
