/*
 * Pairs a value of any type with a GUID string, so both travel together as one task argument.
 */
using System;
using System.Collections.Concurrent;

namespace Melralix.Models.Common
{
  public class GuidTaskParam<T>
  {
    public T Param { get; set; }
    public string Guid { get; set; }

    public GuidTaskParam(T param, string guid)
    {
      Param = param;
      Guid = guid;
    }
  }
}
