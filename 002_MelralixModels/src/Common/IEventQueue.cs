/*
 * Contract for a queue that is started, accepts posted delegates with their arguments, and is shut
 * down.
 */
using System;

namespace Melralix.Models.Common
{
  public interface IEventQueue
  {
    void Start();
    void Shutdown();
    void PostEvent(Delegate func, params object[] args);
  }
}
