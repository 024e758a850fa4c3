/*
 * Names a blacklist as an editable list of strings that adds no members of its own.
 */
using System.Collections.Generic;

namespace Melralix.Models.Blacklist
{
  public interface IBlacklist : IList<string>
  {
  }
}
