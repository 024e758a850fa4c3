using System;

namespace Melralix.Devices
{
	public abstract class Speaker
	{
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

		public abstract AudioConfiguration GetAudioConfiguration();

		/// <summary>
		/// Plays one audio packet handed over by the engine.
		/// </summary>
		public abstract void ReceiveAudioPacket(IntPtr packet);
	}
}
