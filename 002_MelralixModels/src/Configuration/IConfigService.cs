/*
 * Contract for asynchronously fetching the account configuration.
 */
using System.Threading.Tasks;

namespace Melralix.Models.Configuration
{
  public interface IConfigService
  {
    Task<IConfiguration> FetchConfig();
  }
}
