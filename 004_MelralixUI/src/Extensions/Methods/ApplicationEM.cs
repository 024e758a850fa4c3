/*
 * Brings the application's main window to the front, restoring it to normal size first if it is
 * minimized; MainWindow must be set.
 */
using System.Windows;

namespace Melralix.UI.Extensions.Methods
{
    public static class ApplicationEM
    {
        public static void Activate(this Application application)
        {
            if (application.MainWindow.WindowState == WindowState.Minimized)
            {
                application.MainWindow.WindowState = WindowState.Normal;
            }
            application.MainWindow.Activate();
        }
    }
}
