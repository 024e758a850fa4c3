using System;

namespace Melralix.Devices
{
	public abstract class Microphone
	{
		/// <summary>
		/// Receives each captured packet as a pointer and a length in bytes, valid only during the call.
		/// </summary>
		public Action<IntPtr, int> DeliverAudioPacket;

		private string _deviceId;

		public string DeviceID
		{
			get
			{
				return _deviceId;
			}
			set
			{
				_deviceId = value;
			}
		}

		public abstract void Start();

		public abstract void Stop();
	}
}
