/*
 * Contract for a component that can be shut down with a single call.
 */
namespace Melralix.Models.Common
{
  public interface IEngine
  {
    void Shutdown();
  }
}
