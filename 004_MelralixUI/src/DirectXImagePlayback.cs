/*
 * Presents video frames in WPF by backing a D3DImage with a Direct3D 9 surface taken from a
 * DirectXPlayback device, and keeps that pairing alive as the device and the front buffer are lost
 * and regained. Frames enter through DisplayFrame or Frame, are written to the device texture and
 * rendered, and FrontBufferUpdate then marks the image dirty on its dispatcher. A one-second timer
 * polls the device state on the UI dispatcher and rebuilds the image source or the whole device as
 * needed. RemoveImageSource sets ImageSource to null, and the next Ok poll recreates it and raises
 * ImageSourceChanged. DispatcherHelper supplies the application dispatcher, the minimized-window
 * test and the window handle used when rebuilding.
 */
using Melralix.Video;
using ManagedDirectX;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Timers;
using Application = System.Windows.Application;
using System.Linq;
using Point = System.Windows.Point;

namespace Melralix.UI
{
    /// <summary>
    /// Uses the dispatcher taken from Application.Current on first use of the class, so
    /// Application.Current must exist by then. Every helper targets that one dispatcher, whichever
    /// thread calls it.
    /// </summary>
    public static class DispatcherHelper
    {
        private static System.Windows.Threading.Dispatcher _dispatcher;

        /// <summary>
        /// Gets a value indicating whether invoke is required.
        /// </summary>
        internal static bool IsInvokeRequired => !Dispatcher.CheckAccess();

        /// <summary>
        /// Takes the dispatcher of the current application.
        /// </summary>
        static DispatcherHelper()
        { _dispatcher = Application.Current.Dispatcher; }

        /// <summary>
        /// Gets or sets the dispatcher.
        /// </summary>
        /// <value>The dispatcher.</value>
        private static System.Windows.Threading.Dispatcher Dispatcher
        {
            get { return _dispatcher; }
            set { _dispatcher = value; }
        }

        /// <summary>
        /// Invokes the specified method.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <param name="args">The args.</param>
        /// <returns>The result of the method call.</returns>
        internal static object Invoke(Delegate method, params object[] args)
        {
            return Dispatcher.Invoke(method, args);
        }

        /// <summary>
        /// Invokes the specified method asynchronously.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <param name="args">The args.</param>
        internal static void BeginInvoke(Delegate method, params object[] args)
        {
            Dispatcher.BeginInvoke(method, args);
        }
        /// <summary>
        /// Returns true when there is no main window or it is not minimized. The recovery branches
        /// in CheckDirectXDevice wait while it is false.
        /// </summary>
        internal static bool IsMainWindowAvailableForGraphics
        {
            get
            {
                var window = Application.Current.MainWindow;
                return window == null || window.WindowState != WindowState.Minimized;
            }
        }

        /// <summary>
        /// Returns the interop helper of the first loaded window that already has a native handle,
        /// or null. ReinitDevice and ChangeColorSpace use it as the device's target window.
        /// </summary>
        public static WindowInteropHelper CurrentHandle() => (from c in from w in Application.Current.Windows.OfType<Window>() where w != null && w.IsLoaded select new { w, h = new WindowInteropHelper(w) } where c.h.Handle != IntPtr.Zero select c.h).FirstOrDefault();
    }

    public class DirectXImagePlayback : IDisposable
    {
        /// <summary>
        /// Raised each time InitializeD3DImage creates a new D3DImage, so listeners can rebind to
        /// the new ImageSource. During construction no handler can be attached yet, so the first
        /// creation takes the trace branch.
        /// </summary>
        public event Action ImageSourceChanged;

        public D3DImage ImageSource;

        private DirectXPlayback Device;

        /// <summary>
        /// This is the accepted frame size: Frame drops frames of any other size. BeginRender
        /// overwrites both values with the image's pixel size after attaching a surface.
        /// </summary>
        public int Width, Height;

        public ColorSpace VideoColorSpace => videoColorSpace;

        /// <summary>
        /// The adapter recorded at device creation. The default branch of CheckDirectXDevice
        /// compares it on each poll to detect an adapter switch.
        /// </summary>
        Guid SelectedAdapterGuid;

        /// <summary>
        /// Counts consecutive polls that land in the default state branch. Only a rebuild from that
        /// branch resets it.
        /// </summary>
        int notReadyCounter = 0;

        private Timer RenderStateTimer;

        /// <summary>
        /// Set in BeginRender when the render tier is 0. While true, the back buffer is attached
        /// with software fallback, and a missing front buffer does not discard the image.
        /// </summary>
        private bool IsSoftwareRendering;

        /// <summary>
        /// The device must exist before InitializeD3DImage, because BeginRender attaches a surface
        /// only from a device in the Ok state. System.Timers.Timer raises Elapsed on a pool thread,
        /// which is why CheckDirectXDevice re-queues itself.
        /// </summary>
        public DirectXImagePlayback(IntPtr handle, int width, int height)
        {
            DirectXInitialize(handle, width, height);
            InitializeD3DImage();
            RenderStateTimer = new Timer();
            RenderStateTimer.Elapsed += RenderStateTimer_Elapsed;
            RenderStateTimer.Interval = 1000;
            RenderStateTimer.Start();
        }

        private void RenderStateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            CheckDirectXDevice();
        }

        private DeviceState PreviousState = DeviceState.Ok;

        private ColorSpace videoColorSpace = ColorSpace.NV12;

        /// <summary>
        /// Always finishes on the application dispatcher and returns early while no device exists.
        /// </summary>
        private void CheckDirectXDevice()
        {
            if (DispatcherHelper.IsInvokeRequired)
            {
                DispatcherHelper.BeginInvoke(new Action(CheckDirectXDevice));
                return;
            }
            if (Device == null) return;

            DeviceState state = Device.DeviceAvailable();

            switch (state)
            {
                case DeviceState.Ok:
                    //lost image source somehow or front buffer no longer available, image source needs to be reinitialized
                    if (ImageSource == null || (!IsSoftwareRendering && !ImageSource.IsFrontBufferAvailable))
                    {
                        // Recreating the image raises ImageSourceChanged and reattaches the device
                        // surface through BeginRender.
                        RemoveImageSource();
                        InitializeD3DImage();
                    }
                    break;

                case DeviceState.Lost:
                    if (DispatcherHelper.IsMainWindowAvailableForGraphics)
                    {
                        // After a successful Reset, ImageSource stays null, and the next poll that
                        // reports Ok recreates it.
                        RemoveImageSource();

                        if (!Device.Reset())
                        {

                            ReinitDevice();
                        }

                    }
                    break;
                case DeviceState.NotInitialized:
                    if (DispatcherHelper.IsMainWindowAvailableForGraphics)
                    {
                        RemoveImageSource();
                        ReinitDevice();
                    }
                    break;
                default:
                    if (DispatcherHelper.IsMainWindowAvailableForGraphics)
                    {

                        // At one poll per second, polls see the counter at 0 through 10 and
                        // increment it. The twelfth consecutive poll, seeing 11, forces a rebuild
                        // and resets the counter. An adapter GUID change rebuilds immediately.
                        if (!Device.DefaultAdapterGuid().Equals(SelectedAdapterGuid) || notReadyCounter > 10)
                        {
                            RemoveImageSource();
                            ReinitDevice();
                            notReadyCounter = 0;
                        }
                        else
                        {
                            notReadyCounter++;
                        }
                    }
                    break;
            }

            PreviousState = state;
        }

        private void DirectXInitialize(IntPtr handle, int width, int height)
        {
            Width = width;
            Height = height;

            // The shader resource matches the colour space. The stream is disposed when its case
            // block ends, so the device constructor must read the shader before returning.
            switch (videoColorSpace)
            {
                case ColorSpace.I420:
                    {
                        using UnmanagedMemoryStream unmanagedMemoryStream = (UnmanagedMemoryStream)Application.GetResourceStream(new Uri($"pack://application:,,,/{moduleName};component/Shaders/I420ToRGB.ps")).Stream;
                        Device = new DirectXPlaybackI420(handle, width, height, unmanagedMemoryStream);
                        break;
                    }
                case ColorSpace.NV12:
                    {
                        using UnmanagedMemoryStream unmanagedMemoryStream = (UnmanagedMemoryStream)Application.GetResourceStream(new Uri($"pack://application:,,,/{moduleName};component/Shaders/NV12ToRGB.ps")).Stream;
                        Device = new DirectXPlaybackNV12(handle, width, height, unmanagedMemoryStream);
                        break;
                    }
                default:
                    throw new Exception("Bad ColorSpace Selected");
            }

            SelectedAdapterGuid = Device.DefaultAdapterGuid();
        }

        const string moduleName = "Melralix.UI";
        
        /// <summary>
        /// Initializes the <see cref="ImageSource"/> object and makes sure it is in a proper event chain.
        /// </summary>
        private void InitializeD3DImage()
        {
            // D3DImage is a DispatcherObject bound to its creating thread, so it is built
            // synchronously on the application dispatcher. Callers on other threads block until it
            // exists.
            if (DispatcherHelper.IsInvokeRequired)
            {
                DispatcherHelper.Invoke(new Action(InitializeD3DImage));
                return;
            }
            ImageSource = new D3DImage();
            ImageSource.IsFrontBufferAvailableChanged += ImageSource_IsFrontBufferAvailableChanged;

            if (ImageSourceChanged != null)
            {
                ImageSourceChanged();
            }
            else
            {
                Trace.WriteLine("Failed to inform UI");
            }
            BeginRender();
        }

        /// <summary>
        /// Fires when the front buffer is lost and also when it is regained. Dropping the image
        /// either way lets the next Ok poll build a fresh one.
        /// </summary>
        private void ImageSource_IsFrontBufferAvailableChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!IsSoftwareRendering)
                RemoveImageSource();
        }
        /// <summary>
        /// Leaves ImageSource untouched. If no loaded window has a native handle, Device stays null
        /// and later polls return early.
        /// </summary>
        private void ReinitDevice()
        {
            if (Device != null)
            {
                Device.Dispose();
                Device = null;
            }

            var window = DispatcherHelper.CurrentHandle();
            if (window != null)
                DirectXInitialize(window.Handle, Width, Height);
        }

        /// <summary>
        /// The new device takes the given size, which DirectXInitialize stores in Width and Height.
        /// ImageSource was set to null by RemoveImageSource, so a later Ok poll rebuilds the image.
        /// </summary>
        public void ChangeColorSpace(ColorSpace colorSpace, int width, int height)
        {
            if (VideoColorSpace != colorSpace)
            {
                RemoveImageSource();
                videoColorSpace = colorSpace;
                Device.Dispose();
                Device = null;
                var window = DispatcherHelper.CurrentHandle();
                if (window != null)
                    DirectXInitialize(window.Handle, width, height);
                BeginRender();
            }
        }

        /// <summary>
        /// The back buffer is detached before the device resizes its surface and reattached only
        /// when RenderSizeChange succeeds. BeginRender then copies the new pixel size into Width
        /// and Height, and from then on Frame accepts frames of that size.
        /// </summary>
        public void FrameSizeChange(int width, int height)
        {
            if (ImageSource == null)
                return;
            if (!ImageSource.Dispatcher.CheckAccess())
            {
                ImageSource.Dispatcher.BeginInvoke(new Action<int, int>(FrameSizeChange), width, height);
                return;
            }
            //should not happen, but safety
            if (ImageSource.PixelWidth != width || ImageSource.PixelHeight != height)
            {
                StopRender();

                if (Device.RenderSizeChange(width, height))
                    BeginRender();
            }
        }

        public void DisplayFrame(UIVideoFrame frame)
        {
            // Frame finishes writing frame.data to the device texture before the frame is passed
            // to VideoLink.ReturnFrame.
            Frame(frame.data);

            VideoLink.ReturnFrame(frame);
        }

        public void Frame(FrameInfo frame)
        {
            // Frame may run on any thread. FrontBufferUpdate moves the D3DImage work onto the
            // image's dispatcher.
            if (Width != frame.m_width || Height != frame.m_height || Device.DeviceAvailable() != DeviceState.Ok)
                return;


            Device.WriteToTexture(frame);

            if (Device.Render())
            {
                FrontBufferUpdate();
            }
        }

        /// <summary>
        /// Assigns rendering surface to <see cref="D3DImage"/> image source through it's <see cref="D3DImage.Lock"/> object.
        /// </summary>
        private void BeginRender()
        {
            // Tier 0 means no hardware acceleration. In that case the surface is attached with
            // software fallback, and the front-buffer check no longer gates rendering. Because the
            // COMException is caught, execution always reaches Unlock, so the image is not left
            // locked.
            if (Device != null && ImageSource != null && Device.DeviceAvailable() == DeviceState.Ok)
            {
                if (!ImageSource.Dispatcher.CheckAccess())
                {
                    ImageSource.Dispatcher.BeginInvoke(new Action(BeginRender));
                    return;
                }
                if (IsSoftwareRendering || ImageSource.IsFrontBufferAvailable)
                {
                    var pSurface = Device.GetSurface();
                    if (pSurface != IntPtr.Zero)
                    {
                        IsSoftwareRendering = RenderCapability.Tier == 0;
                        ImageSource.Lock();
                        try
                        {
                            ImageSource.SetBackBuffer(D3DResourceType.IDirect3DSurface9, pSurface, IsSoftwareRendering);
                            ImageSource.AddDirtyRect(new System.Windows.Int32Rect(0, 0, ImageSource.PixelWidth, ImageSource.PixelHeight));
                            this.Width = ImageSource.PixelWidth;
                            this.Height = ImageSource.PixelHeight;
                        }
                        catch (System.Runtime.InteropServices.COMException) { }
                        ImageSource.Unlock();
                    }
                }
            }
        }

        /// <summary>
        /// Removes rendering surface from <see cref="ImageSource"/>.
        /// 
        /// It's important to understand that no shapshot of a frame is made. There is a back buffer "unlocked" that getts swaped and forwarded
        /// </summary>
        private void StopRender()
        {
            // Passing IntPtr.Zero detaches the device surface, so the image stops referring to it
            // before the device is reset, resized or disposed.
            if (ImageSource == null)
            {
                return;
            }
            ImageSource.Lock();
            ImageSource.SetBackBuffer(D3DResourceType.IDirect3DSurface9, IntPtr.Zero);
            ImageSource.Unlock();
        }

        /// <summary>
        /// Removes <see cref="ImageSource"/> from event chain.
        /// Should be used only when we just about to stop rendering to it and we want it to re-prime when transitioning from Ok -> something else.
        /// </summary>
        private void RemoveImageSource()
        {
            // The event is unsubscribed before the field is cleared, so the discarded image's
            // front-buffer changes no longer reach this object.
            StopRender();
            if (ImageSource != null)
                ImageSource.IsFrontBufferAvailableChanged -= ImageSource_IsFrontBufferAvailableChanged;
            ImageSource = null;
        }

        internal void Clear()
        {
            // FrontBufferUpdate runs even when the device is not Ok, so an unavailable front
            // buffer still discards the image.
            if (Device.DeviceAvailable() == DeviceState.Ok)
            {
                Device.Clear();
            }
            FrontBufferUpdate();
        }

        /// <summary>
        /// Queued asynchronously when called off the image's thread. In hardware mode, a missing
        /// front buffer discards the image so the next Ok poll rebuilds it.
        /// </summary>
        private void FrontBufferUpdate()
        {
            if (ImageSource == null)
                return;
            if (!ImageSource.Dispatcher.CheckAccess())
            {
                ImageSource.Dispatcher.BeginInvoke(new Action(FrontBufferUpdate));
                return;
            }
            if (IsSoftwareRendering || ImageSource.IsFrontBufferAvailable)
            {
                ImageSource.Lock();
                try { ImageSource.AddDirtyRect(new System.Windows.Int32Rect(0, 0, ImageSource.PixelWidth, ImageSource.PixelHeight)); }
                catch (InvalidOperationException) {/*deadlock when back buffer not created*/ }
                ImageSource.Unlock();
            }
            else
            {
                RemoveImageSource();
            }
        }

        public void Dispose()
        {
            // The timer stops first so no further polls queue device checks. The image is then
            // detached before the device that owns its surface is disposed.
            RenderStateTimer.Stop();
            RenderStateTimer.Dispose();
            RemoveImageSource();
            Device.Dispose();
            Device = null;
        }
    }
}
