/*
 * Contract to fetch call-history items and to delete them by ID, returning the HTTP status of the
 * deletion.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace Melralix.Models.CallHistory
{
  public interface ICallHistoryService
  {
    Task<IEnumerable<ICallHistoryItem>> FetchItems();
    Task<HttpStatusCode> DeleteItems(IEnumerable<int> callIDs);
  }
}
