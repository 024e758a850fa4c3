/*
 * Holds one process-wide, settable product name, which reads Unknown until assigned.
 */
namespace Melralix.Settings
{
	public static class AssemblyName
	{
		public static ProductName ProductName { get; set; }
	}
}
