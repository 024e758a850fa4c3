/*
 * Contract for fetching directory categories, types and listings, and for searching listings with
 * two string parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Melralix.Models.Directory
{
  public interface IDirectoryService
  {
    Task<IEnumerable<IBusinessCategory>> FetchCategories();
    Task<IEnumerable<IDirectoryItem>> FetchList();
    Task<IEnumerable<IDirectoryItem>> Search(string param1, string param2);
    Task<IEnumerable<IBusinessType>> FetchTypes();
  }
}
