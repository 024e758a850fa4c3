/*
 * Bridges decoded video frames to a DirectX-backed image the UI can show, creating that image only
 * while at least one consumer holds a reference and disposing it when the last one lets go.
 * Subclasses choose where frames come from through RegisterEvent and UnregisterEvent, which are
 * wired up only while an image exists, and give the starting size through GetSize. Frames arrive
 * either as UIVideoFrame objects or as raw pointers and are always handled on the UI dispatcher
 * thread, where they may first cause a color-space or size change before being drawn.
 * ImageSourceChanged tells views when the image is replaced or removed, and FrameSizeChange
 * reports new frame dimensions.
 */
using System;
using System.Windows;
using Melralix.UI;
using Melralix.UI.Controls;

namespace Melralix.Video
{
    public abstract class VideoFrameManager
    {
        public event Action<DirectXImagePlayback> ImageSourceChanged;
        public event Action<int, int> FrameSizeChange;
        private DirectXImagePlayback D3DImage;
        /// <summary>
        /// Number of outstanding AddRefD3DImage calls; each must be paired with one
        /// RemoveRefD3DImage, because the image is torn down only when this count returns to zero.
        /// </summary>
        private int ReferenceCount;
        protected abstract void RegisterEvent();
        protected abstract void UnregisterEvent();
        protected internal abstract VideoSize GetSize();
        /// <summary>
        /// On the UI thread Resume runs Startup at once, so the first caller gets the image just
        /// created; from another thread the creation is only queued and the returned value can
        /// still be null, as it also is when no window handle is available.
        /// </summary>
        public DirectXImagePlayback AddRefD3DImage()
        {
            if (ReferenceCount == 0)
            {
                Resume();
            }
            ReferenceCount++;
            return D3DImage;
        }

        public void RemoveRefD3DImage()
        {
            ReferenceCount--;
            if (ReferenceCount == 0)
            {
                Suspend();                
            }
        }

        public int FrameRate { get; set; } = 30;

        /// <summary>
        /// Smoothed gap between frames in milliseconds, not a rate; FrameRate is derived from it in
        /// ReceiveFrame.
        /// </summary>
        private double frameRateMeasurement = 30;
        private DateTime lastFrameTime = DateTime.Now;
        private const double smoothing = 0.95;

        /// <summary>
        /// Runs one create-and-dispose cycle so a new manager starts with no image and no source
        /// subscriptions; off the UI thread both steps are queued, in this order.
        /// </summary>
        protected VideoFrameManager()
        {
            Resume();
            Suspend();
        }

        /// <summary>
        /// Falls back to 640 by 480 while no image exists, so every image created after a suspend
        /// starts at that size and is resized by the first frame that differs.
        /// </summary>
        protected int Width
        {
            get
            {
                if (D3DImage == null)
                {
                    return 640;
                }

                return D3DImage.Width;
            }
        }

        protected int Height
        {
            get
            {
                if (D3DImage == null)
                {
                    return 480;
                }

                return D3DImage.Height;
            }
        }

        protected void RemoteVideoPrivacySignaled(bool videoPrivacyEnabled)
        {
            // Clears the image on every signal, whichever value is passed.
            if (DispatcherHelper.IsInvokeRequired == true)
            {
                DispatcherHelper.BeginInvoke(new Action<bool>(RemoteVideoPrivacySignaled), new object[] { videoPrivacyEnabled });
                return;
            }

            if (D3DImage != null)
            {
                D3DImage.Clear();
            }
        }
        protected void DisplayFrame(UIVideoFrame frame)
        {
            if (DispatcherHelper.IsInvokeRequired)
            {
                DispatcherHelper.BeginInvoke(new Action<UIVideoFrame>(DisplayFrame), new object[] { frame });
                return;
            }

            // A color-space change rebuilds the image at the frame's size and is checked first;
            // only when the color space matches is a plain size change applied, and both report
            // the new size before the frame is drawn.
            if (D3DImage != null)
            {
                if (D3DImage.VideoColorSpace != frame.VideoColorSpace)
                {
                    D3DImage.ChangeColorSpace(frame.VideoColorSpace, frame.data.m_width, frame.data.m_height);
                    FrameSizeChange?.Invoke(frame.data.m_width, frame.data.m_height);
                }
                else if (D3DImage.Width != frame.data.m_width || D3DImage.Height != frame.data.m_height)
                {
                    D3DImage.FrameSizeChange(frame.data.m_width, frame.data.m_height);
                    FrameSizeChange?.Invoke(frame.data.m_width, frame.data.m_height);
                }

                D3DImage.DisplayFrame(frame);
            }
            else
            {
                // With no image to draw on, the frame is handed back to VideoLink instead.
                VideoLink.ReturnFrame(frame);
            }
        }

        protected void ReceiveFrame(IntPtr frame, int width, int height, ColorSpace colorSpace )
        {
            // Invoke blocks the calling thread until this has run on the UI thread, so the memory
            // behind the pointer is read before the caller continues.
            if (DispatcherHelper.IsInvokeRequired)
            {
                DispatcherHelper.Invoke(new Action<IntPtr, int, int, ColorSpace>(ReceiveFrame), new object[] { frame, width, height, colorSpace });
                return;
            }

            DateTime now = DateTime.Now;
            TimeSpan gap = now - lastFrameTime;
            // Exponential smoothing with weight 0.95 on the old value: from 30 ms, a 40 ms gap
            // gives 30*0.95 + 40*0.05 = 30.5 ms, and FrameRate becomes (int)(1000 / 30.5) = 32.
            frameRateMeasurement = frameRateMeasurement * smoothing + gap.TotalMilliseconds * (1 - smoothing);
            FrameRate = (int)(1000 / frameRateMeasurement);
            lastFrameTime = now;

            if (D3DImage != null)
            {
                if (D3DImage.VideoColorSpace != colorSpace)
                {
                    D3DImage.ChangeColorSpace(colorSpace, width, height);
                    FrameSizeChange?.Invoke(width, height);
                }
                else if (D3DImage.Width != width || D3DImage.Height != height)
                {
                    D3DImage.FrameSizeChange(width, height);
                    if (FrameSizeChange != null)
                    {
                        FrameSizeChange(width, height);
                    }
                }

                FrameInfo frameInfo = new FrameInfo(frame, width, height );
                D3DImage.Frame(frameInfo);
            }
        }

        private void Startup()
        {
            if (DispatcherHelper.IsInvokeRequired == true)
            {
                DispatcherHelper.Invoke(new Action(Startup), null);
                return;
            }

            // The image is built only when none exists and a window handle is available; the
            // timing reset below runs either way.
            if (D3DImage == null)
            {
                var window = DispatcherHelper.CurrentHandle();
                if (window != null)
                {
                    VideoSize size = GetSize();
                    D3DImage = new DirectXImagePlayback(window.Handle, size.Width, size.Height);
                    // Frame sources are attached only after the image exists, and views are then
                    // handed the new image.
                    RegisterEvent();

                    if (ImageSourceChanged != null)
                    {
                        ImageSourceChanged(D3DImage);
                    }

                    // Forwards the device's own image replacements so bound views pick them up.
                    D3DImage.ImageSourceChanged += DeviceImageSourceChanged;
                }
            }

            // Restarts timing so the idle period before a resume does not skew the smoothed gap.
            lastFrameTime = DateTime.Now;
            frameRateMeasurement = 30;
        }

        private void DeviceImageSourceChanged()
        {
            if (ImageSourceChanged != null)
            {
                ImageSourceChanged(D3DImage);
            }
        }

        protected void Suspend()
        {
            if (DispatcherHelper.IsInvokeRequired == true)
            {
                DispatcherHelper.BeginInvoke(new Action(Suspend));
                return;
            }

            // Sources are detached before disposal so no frame handler reaches the disposed image;
            // views are then told the image is gone by receiving null.
            if (D3DImage != null)
            {
                UnregisterEvent();
                D3DImage.ImageSourceChanged -= DeviceImageSourceChanged;
                D3DImage.Dispose();
                D3DImage = null;

                if (ImageSourceChanged != null)
                {
                    ImageSourceChanged(D3DImage);
                }
            }
        }

        protected void Resume()
        {
            if (DispatcherHelper.IsInvokeRequired == true)
            {
                DispatcherHelper.BeginInvoke(new Action(Resume));
                return;
            }

            Startup();
        }

        public void Clear()
        {
            // Blanks the current image; does nothing while suspended.
            if (D3DImage != null)
            {
                D3DImage.Clear();
            }
        }
    }
}
