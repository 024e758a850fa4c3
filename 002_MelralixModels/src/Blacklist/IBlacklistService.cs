/*
 * Contract to fetch the blacklist asynchronously and to add or remove entries.
 */
using System.Threading.Tasks;

namespace Melralix.Models.Blacklist
{
  public interface IBlacklistService
  {
    Task<IBlacklist> FetchList();
    void AddItems(IBlacklist items);
    void RemoveItems(IBlacklist items);
  }
}
