/*
 * Contract to fetch the missed-call count and to reset it.
 */
using System.Threading.Tasks;

namespace Melralix.Models.MissedCall
{
  public interface IMissedCallService
  {
    Task<int> FetchCount();
    void ResetCount();
  }
}
