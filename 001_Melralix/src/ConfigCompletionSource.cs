/*
 * Holds a pending configuration task's completion source and a lock object.
 */
using System.Threading.Tasks;
using global::Melralix.Models.Configuration;

internal class ConfigCompletionSource
{
	public TaskCompletionSource<IConfiguration> completionSource;
	public object @lock = new object();
}
