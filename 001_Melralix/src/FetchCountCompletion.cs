/*
 * Pairs a task source that produces an int with a separate lock object.
 */
using System.Threading.Tasks;
using System.Collections.Concurrent;

internal class FetchCountCompletion
{
    public TaskCompletionSource<int> completionSource;
    public object @lock = new object();
}
