/*
 * Returns a constant application name to anything resolving the display-info interface.
 */
using Melralix.UI.Services;

namespace BravoTor.Services
{
    public class DisplayInfoService : IDisplayInfoService
    {
        public string Name => "BravoTor";
    }
}
