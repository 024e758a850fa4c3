/*
 * Hosts the main window, focusing the dial box when shown and holding the local capture preview
 * for the window's lifetime: a frame reference and capture start on load, released and disposed on
 * close.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Windows;
using System.Windows.Controls;


using Melralix.Settings;
using Melralix.UI.Controls;
using Melralix.UI.ViewComponents;
using Melralix.UI.ViewModels;

using Melralix.Audio;
using Melralix.Video;
using Melralix.UI.Video;

namespace Melralix.UI.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();

            DeviceChangeHandler.Startup();

            this.Loaded += MainWindow_Loaded;
            Closed += MainWindow_Closed;
        }

        private void MainWindow_Closed(object sender, EventArgs e)
        {
            this.Loaded -= MainWindow_Loaded;
            Closed -= MainWindow_Closed;
            // Releases the single reference taken in MainWindow_Loaded, keeping the count
            // balanced.
            VideoCaptureFrameManager.Instance.RemoveRefD3DImage();
            VideoCaptureManager.Instance.Dispose();
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.DialPad.Visibility == Visibility.Visible)
            {
                this.DialPad.DialStringBox.Focus();
            }

            VideoCaptureFrameManager.Instance.AddRefD3DImage();
            VideoCaptureManager.Instance.Initialize(false);
        }
    }
}
