using System;
using System.Threading;

namespace Melralix
{
	/// <summary>
	/// Holds the monitor of an object from construction until disposal.
	/// </summary>
	public sealed class ScopeLock : IDisposable
	{
		private object _lockObject;

		public ScopeLock(object lockObject)
		{
			_lockObject = lockObject;
			Monitor.Enter(_lockObject);
		}

		public void Dispose()
		{
			Monitor.Exit(_lockObject);
		}
	}
}
