/*
 * Keeps the camera usable across hardware and power changes. Startup hooks a window procedure on a
 * hidden window, so every WM_DEVICECHANGE message triggers a camera recovery attempt and then the
 * DeviceChangeCallback event, and it also subscribes to system power events. On suspend the hook
 * is removed and the camera shut down; on resume the camera is reinitialised and the hook added
 * back.
 */
using Melralix.Video;
using Microsoft.Win32;
using System;
using System.Windows.Interop;

namespace Melralix.UI.Video
{
    internal static class DeviceChangeHandler
    {
        private const int WM_DEVICECHANGE = 0x0219;

        // Events
        internal static event Action DeviceChangeCallback;

        #region WMMessageHandlers
        internal static IntPtr Handle_WM_DEVICECHANGE(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Always returns zero and leaves handled untouched, so the message still reaches other
            // hooks and default processing; subscribers run after the recovery attempt, on the
            // thread that owns the hidden window.
            if (msg == WM_DEVICECHANGE)
            {
                VideoCaptureManager.Instance.TryRecoverCamera();

                if (DeviceChangeCallback != null)
                {
                    DeviceChangeCallback();
                }
            }

            return IntPtr.Zero;
        }
        #endregion WMMessageHandlers


        internal static void Startup()
        {
            //The message pump needs to be alive for a window to be able to register for the dbt messages.
            //But the window need not display.
            //Let us create that window.

            RegisterDeviceChange();

            SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;
        }


        #region Hook Helpers
        /// <summary>
        /// Both objects are created once by the static initializer; the hook delegate is kept in a
        /// field so that the same instance that was added can later be removed.
        /// </summary>
        static HwndSource hwndSource = new HwndSource(new HwndSourceParameters());
        static HwndSourceHook deviceChangeHook = new HwndSourceHook(Handle_WM_DEVICECHANGE);

        internal static void RegisterDeviceChange()
        {
            hwndSource.AddHook(deviceChangeHook);
        }

        internal static void UnregisterDeviceChange()
        {
            hwndSource.RemoveHook(deviceChangeHook);
        }
        #endregion Hook Helpers


        private static void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            switch (e.Mode)
            {
                case PowerModes.Resume:
                    // Recover/Reinitialize Camera. Handler also: Registers device change watcher.
                    VideoCaptureManager.Instance.Initialize(false);
                    RegisterDeviceChange();
                    break;

                case PowerModes.Suspend:
                    // Dispose Camera. Handler also: Unregisters device change watcher.
                    UnregisterDeviceChange();
                    VideoCaptureManager.Instance.Shutdown();
                    break;
            }
        }
    }
}
