/*
 * Registers this application's link, feature and display-name implementations as singletons,
 * builds the container, hands it to the toolkit's default Ioc, then runs the base locator's
 * view-model constructors.
 */
using Melralix.UI.ViewModels;
using Melralix.UI.Services;
using BravoTor.Services;
using Toolkit = CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;

namespace BravoTor.ViewModels
{
    public class BravoTorVML : ViewModelLocator
    {
        public BravoTorVML()
        {
            ServiceCollection.AddSingleton<IWebLinksService>(new WebLinksService());
            ServiceCollection.AddSingleton<IAvailableFeaturesService>(new AvailableFeaturesService());
            ServiceCollection.AddSingleton<IDisplayInfoService>(new DisplayInfoService());

            // Registration must finish first, because services added to ServiceCollection after
            // BuildServiceProvider are not in the built provider; CallVMConstructors runs only
            // once it is set.
            Toolkit.Ioc.Default.ConfigureServices(ServiceCollection.BuildServiceProvider());

            CallVMConstructors();
        }
    }
}
