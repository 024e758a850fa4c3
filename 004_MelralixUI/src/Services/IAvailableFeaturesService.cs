/*
 * Exposes two read-only feature flags about login behaviour.
 */
namespace Melralix.UI.Services
{
    public interface IAvailableFeaturesService
    {
        bool RequireLogin { get; }
        bool LoginReminder { get; }
    }
}
