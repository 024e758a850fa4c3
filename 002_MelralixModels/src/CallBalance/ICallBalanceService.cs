/*
 * Contract for asynchronously fetching the current call balance item.
 */
using System.Threading.Tasks;

namespace Melralix.Models.CallBalance
{
  public interface ICallBalanceService
  {
    Task<ICallBalanceItem> FetchBalance();
  }
}
