namespace ManagedDirectX
{
	///<summary>
	/// Device support and status indicator.
	/// </summary>
	public enum DeviceState
	{
		///<summary><c>StateUnavailable</c> indicates that this device is not supported by the hardware, driver, or platform.</summary>
		Unavailable, 
		///<summary><c>StateAvailable</c> indicates that this device is fully operational.</summary>
		Available,
		///<summary><c>StateNeedsReset</c> indicates that this device needs to be reset.</summary>
		NeedsReset,
		///<summary><c>StateDeviceLost</c> indicates that this device has encountered a hardware error that can normally be resolved with a reset.</summary>
		DeviceLost, 
		///<summary><c>StateDriverInternalError</c> indicates that this device has encountered an error in an IHV driver</summary>
		DriverInternalError, 
		///<summary><c>StateUnknownError</c> indicates that this device has encountered an unspecified error.</summary>
		UnknownD3DError,
		Ok = Available,
		Lost = DeviceLost,
		NotInitialized = Unavailable
	}
}
