/*
 * Joins the callback handle with a native signal connection. Dispose always calls Disconnect
 * before the base dispose, and a finally block frees the handle even when Disconnect throws.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Melralix
{
	internal unsafe partial class VaSignalConnection : VaCallbackHandle
	{
		private unsafe CstiSignalConnection* m_signalConnection;

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (!disposing)
			{
				try
				{
					this.Disconnect();
					return;
				}
				finally
				{
					base.Dispose(false);
				}
			}
			try
			{
				this.Disconnect();
			}
			finally
			{
				base.Dispose(true);
			}
		}
	}
}
