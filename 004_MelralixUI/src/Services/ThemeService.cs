/*
 * Swaps the application's active theme dictionary, choosing the high-contrast theme when Windows
 * high contrast is on. The current theme is found by matching merged dictionary Source paths of
 * the form "/Themes/Name.xaml", and a theme is replaced only when an existing one is found.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;

namespace Melralix.UI.Services
{
    public static class ThemeService
    {
        public static void SetTheme(string mainUri, string hcUri)
        {
            // High contrast is read only when this is called; later system changes need another
            // call.
            ChangeTheme(SystemParameters.HighContrast ? hcUri : mainUri);
        }

        private static void ChangeTheme(string newThemeName)
        {
            ResourceDictionary oldTheme = GetCurrentTheme();

            // Use a relative uri
            Uri themeUri = new Uri(newThemeName, UriKind.Relative);
            // The URI is relative, so the name must be a path within the application's resources.
            ResourceDictionary newTheme = (ResourceDictionary)Application.LoadComponent(themeUri);
            // Setting the source is necessary to find the right theme later on.
            newTheme.Source = themeUri;
            
            // If no current theme matches, the newly loaded dictionary is not added and the
            // resources stay unchanged.
            if (oldTheme != null && newTheme != null)
            {
                Application.Current.Resources.MergedDictionaries.Remove(oldTheme);
                Application.Current.Resources.MergedDictionaries.Add(newTheme);
            }
        }

        public static ResourceDictionary GetCurrentTheme()
        {
            Regex themeFileRegex = new Regex(@"^/Themes/[a-zA-z]+.xaml$");
            foreach (var resourceDictionary in Application.Current.Resources.MergedDictionaries)
            {
                // The first merged dictionary whose Source matches is treated as the theme, and
                // dictionaries without a Source are skipped.
                if (resourceDictionary.Source != null && themeFileRegex.IsMatch(resourceDictionary.Source.OriginalString))
                {
                    return resourceDictionary;
                }
            }
            return null;
        }
    }
}
