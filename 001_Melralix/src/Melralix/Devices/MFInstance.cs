using System;

namespace Melralix.Devices
{
	/// <summary>
	/// Keeps Media Foundation started from construction until disposal.
	/// </summary>
	public class MFInstance : IDisposable
	{
		public MFInstance()
		{
			Module1.MFStartup(MediaFoundation.MF_VERSION, 0u);
		}

		public void Dispose()
		{
			Module1.MFShutdown();
		}
	}
}
