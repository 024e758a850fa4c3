/*
 * A plain list of strings that also serves as the IBlacklist type.
 */
using System;
using System.Collections.Generic;

namespace Melralix.Models.Blacklist
{
  public class Blacklist : List<String>, IBlacklist
  {
    public Blacklist()
      : base()
    { }
  }
}
