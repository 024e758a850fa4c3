/*
 * Fixed feature flags: login is never required, but a login reminder is always on.
 */
using Melralix.UI.Services;

namespace BravoTor.Services
{
    public class AvailableFeaturesService : IAvailableFeaturesService
    {
        public bool RequireLogin { get => false; }
        public bool LoginReminder { get => true; }
    }
}
