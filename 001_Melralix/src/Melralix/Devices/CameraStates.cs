namespace Melralix.Devices
{
	/// States applicable for MsiSystem. Internal Use Only. Use caution if using these states directly.
	public enum CameraStates
	{
		InUse = 0,
		Stopped,
		Started,
		Available = Stopped,
		Busy = InUse,
		Ready = Started,
		Filming = Started
	};
};
