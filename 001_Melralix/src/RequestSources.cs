/*
 * Pending engine requests that answer with a status code, the call history or the blacklist,
 * each alongside a lock object.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Melralix.Models.Blacklist;
using Melralix.Models.CallHistory;

internal class StatusCompletionSource
{
   public TaskCompletionSource<HttpStatusCode> completionSource;
   public object @lock = new object();
}

internal class CallHistoryRequest
{
   public TaskCompletionSource<IEnumerable<ICallHistoryItem>> completionSource;
   public object @lock = new object();
}

internal class BlacklistRequest
{
   public TaskCompletionSource<IBlacklist> completionSource;
   public object @lock = new object();
}
