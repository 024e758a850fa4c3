/*
 * Sets up process-wide state before any window opens: the constructor fixes thread cultures,
 * enforces a single running instance and records the product name, then startup loads local
 * settings and applies the normal and high-contrast themes.
 */
using System.Threading;
using System.Globalization;
using System.Windows;
using Melralix.UI.Services;
using Melralix.Settings;

namespace BravoTor
{
    public partial class App : Application
    {
        public App()
        {
            // Set culture
            if (Thread.CurrentThread.CurrentUICulture.Name != "en-US")
            {
                // Any UI culture other than en-US, such as de-DE, switches both formatting and UI
                // culture to en-GB; an en-US machine keeps its own formatting culture.
                CultureInfo culture = new CultureInfo("en-GB");
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
            }

            SingleInstanceService.EnforceSingleInstance(Current);

            AssemblyName.ProductName = ProductName.BravoTor;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            LocalSettings.LoadSettings();

            ThemeService.SetTheme("/Themes/BravoTor.xaml", "/Themes/BravoTorHC.xaml");
        }
    }
}
