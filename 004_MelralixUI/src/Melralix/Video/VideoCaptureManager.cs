/*
 * Manages one camera from a dedicated STA dispatcher thread. It picks the saved or first available
 * camera, chooses a capture attribute for the requested size, and passes live or placeholder
 * frames to subscribers. Most public methods queue their work through CaptureThreadInvoke, so
 * device selection, start, stop and resolution changes run one after another in queue order.
 * Camera state changes drive the rest: Ready attaches the frame and snapshot callbacks, Available
 * detaches them, and Busy starts a timed retry. Initialize must run before device setup does
 * anything, and Shutdown returns the manager to Uninitialized.
 */
using Melralix.Devices;
using Melralix.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Melralix.Video
{
    /// <summary>
    /// The constructor is public, so every instance, not only Instance, starts and owns its own
    /// capture thread.
    /// </summary>
    public class VideoCaptureManager : IDisposable
    {
        /// <summary>
        /// Created during type initialization, so the first access to Instance starts the capture
        /// thread and waits until its dispatcher exists.
        /// </summary>
        public static VideoCaptureManager Instance { get; } = new VideoCaptureManager();
        /// <summary>
        /// Uninitialized until Initialize runs. Initializing while the first device setup is
        /// queued. Initialized once CaptureDeviceSetup has picked a device or found none.
        /// </summary>
        public enum InitializationState
        {
            Uninitialized = 0,
            Initializing = 1,
            Initialized = 2
        }

        /// <summary>
        /// Arguments are the pixel pointer, width, height and colour space. Raised for live camera
        /// frames and for black placeholder frames alike; ShowFrameType follows each one.
        /// </summary>
        public event Action<IntPtr, int, int, ColorSpace> NewFrame;
        /// <summary>
        /// Raised with snapshot buffers. When no handler is attached, CaptureDevice_ReceiveSnapshot
        /// disposes the buffer itself.
        /// </summary>
        public event Action<CameraFrameBuffer>            PictureFrame;
        /// <summary>
        /// Raised by SetVideoPrivacy after VideoLink has been told of the change.
        /// </summary>
        public event Action<bool>                         AnnounceVideoPrivacy;
        /// <summary>
        /// Raised by the CaptureDevice setter only when the reference actually changes, including a
        /// change to null.
        /// </summary>
        public event Action<Camera>                       CaptureDeviceChanged;
        public event Action<FrameData.FrameType>          ShowFrameType;

        /// <summary>
        /// Dispatcher of the thread started in the constructor. It is assigned before the
        /// constructor returns, and CaptureThreadInvoke queues work on it.
        /// </summary>
        private Dispatcher CaptureDispatcher;

        /// <summary>
        /// Static, so it is shared by all instances. GetDevices creates it on first use and
        /// refreshes it on later calls.
        /// </summary>
        private static CameraCapture CaptureList;

        private Camera _captureDevice;
        /// <summary>
        /// The setter moves the CameraStateChange subscription to the new device, so only the
        /// current camera's state changes reach this manager.
        /// </summary>
        public  Camera CaptureDevice
        {
            get => _captureDevice;
            set
            {
                if (_captureDevice != value)
                {
                    if (_captureDevice != null)
                    {
                        // Unsubscribes the old camera before replacing it, so the replaced camera
                        // can no longer switch callbacks or start retries here.
                        _captureDevice.CameraStateChange -= CameraStateChange;
                    }
                    _captureDevice = value;
                    if (_captureDevice != null)
                    {
                        _captureDevice.CameraStateChange += CameraStateChange;
                    }
                    CaptureDeviceChanged?.Invoke(_captureDevice);
                }
            }
        }

        /// <summary>
        /// Non-null while the Busy retry loop exists. CameraStateChange and StartCapture check it
        /// so that only one loop runs at a time.
        /// </summary>
        private Task ResetCameraTask;
        /// <summary>
        /// Cancelled by StartCapture, which stops the retry loop and keeps its continuation from
        /// queueing another start.
        /// </summary>
        private CancellationTokenSource resetTaskCancelationToken;

        /// <summary>
        /// Responds to state changes from the current camera. Busy shows placeholders and later
        /// retries, Available shows black and detaches callbacks, and Ready attaches callbacks and
        /// loads saved settings.
        /// </summary>
        private void CameraStateChange(CameraStates state)
        {
            switch (state)
            {
                case CameraStates.Busy:
                    // Reads CurrentState again. If the camera has already left Busy by this point,
                    // the loop sends Default placeholder frames instead of CameraInUse.
                    var type = (CaptureDevice.CurrentState == CameraStates.Busy) ? FrameData.FrameType.CameraInUse : FrameData.FrameType.Default;

                    // Further Busy notifications are ignored while a retry loop already exists.
                    if (ResetCameraTask == null)
                    {
                        resetTaskCancelationToken = new CancellationTokenSource();
                        var token = resetTaskCancelationToken.Token;

                        ResetCameraTask = new Task(() =>
                        {
                            // Runs 50 iterations of about 100 ms each, so roughly five seconds of
                            // placeholder frames, unless StartCapture cancels it first.
                            for (int i = 0; i < 50 && !token.IsCancellationRequested; ++i)
                            {
                                ReceiveFrame(type);
                                Thread.Sleep(100);
                            }
                        }, token);

                        // Clears the field only if it still refers to this task, because
                        // StartCapture may have nulled it and a later Busy may have stored a newer
                        // task. Without cancellation, it then queues a retry of StartCapture.
                        ResetCameraTask.ContinueWith((task) =>
                        {
                            if (ResetCameraTask == task)
                                ResetCameraTask = null;
                            if (!token.IsCancellationRequested)
                            {
                                CaptureThreadInvoke(StartCapture);
                            }
                        });

                        // The task is created without starting, and is started only after the
                        // continuation is attached.
                        ResetCameraTask.Start();
                    }
                    break;
                case CameraStates.Available:
                    // Shows a black frame and detaches both callbacks, so a stopped camera
                    // delivers nothing.
                    ReceiveFrame(FrameData.FrameType.Black);
                    CaptureDevice.ReceiveFrame    = null;
                    CaptureDevice.ReceiveSnapshot = null;
                    break;
                case CameraStates.Ready:
                    ReceiveFrame(FrameData.FrameType.Black);
                    // Attaches the live frame and snapshot handlers, publishes the camera to
                    // Engine, and loads the saved settings for this camera.
                    CaptureDevice.ReceiveFrame    = CaptureDeviceNewFrame;
                    CaptureDevice.ReceiveSnapshot = CaptureDevice_ReceiveSnapshot;
                    Engine.CurrentCaptureDevice = CaptureDevice;
                    var savedSettings             = new SavedCameraSettings();
                    savedSettings.Load(CaptureDevice);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Makes Initialize's check and its state change atomic, so only one caller moves the
        /// manager out of Uninitialized.
        /// </summary>
        private object InitializerLock = new object();

        /// <summary>
        /// Starts an STA thread that runs a dispatcher loop. It blocks on dispatcherReady until
        /// CaptureDispatcher is assigned. Without that wait, an early CaptureThreadInvoke would
        /// find a null dispatcher and silently drop its action.
        /// </summary>
        public VideoCaptureManager()
        {
            AllowVideoCapture = true;
            var dispatcherReady = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                CaptureDispatcher = Dispatcher.CurrentDispatcher;
                dispatcherReady.Set();
                Dispatcher.Run();
            });
            thread.Name = nameof(VideoCaptureManager);
            // SetApartmentState must be called before Start, or it throws.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            dispatcherReady.Wait();
        }

        public InitializationState CurrentState { get; private set; }

        /// <summary>
        /// On the first call, subscribes SetEncodeResolution to VideoLink.CaptureSizeEvent and
        /// queues device setup. Setting Initializing first is what lets
        /// SetupPreferedVideoCaptureDevice queue anything. Later calls do nothing until Shutdown
        /// resets the state.
        /// </summary>
        public void Initialize(bool startCapture)
        {
            lock (InitializerLock)
            {
                if (CurrentState == InitializationState.Uninitialized)
                {
                    CurrentState = InitializationState.Initializing;
                    VideoLink.CaptureSizeEvent += SetEncodeResolution;
                    SetupPreferedVideoCaptureDevice(startCapture);
                }
            }
        }

        /// <summary>
        /// The public overload always asks for capture to start once the device is set up.
        /// </summary>
        public DispatcherOperation SetupPreferedVideoCaptureDevice()
        {
            return SetupPreferedVideoCaptureDevice(true);
        }
        /// <summary>
        /// Returns the queued operation, or null without queueing anything while Uninitialized.
        /// </summary>
        private DispatcherOperation SetupPreferedVideoCaptureDevice(bool startCapture)
        {
            if(CurrentState != InitializationState.Uninitialized)
            {
                return CaptureThreadInvoke(() =>
                {
                    CaptureDeviceSetup(startCapture);
                });
            }
            return null;
        }
        /// <summary>
        /// Runs on the capture thread. If the current camera still matches the saved ID, it keeps
        /// that camera: it starts it when asked and not Ready, or otherwise reapplies the default
        /// resolution when a capability exists. It then returns without touching CurrentState.
        /// Otherwise it stops a running mismatched camera and picks a new one.
        /// </summary>
        private void CaptureDeviceSetup(bool ShouldCaptureStart)
        {
            if (CaptureDevice != null && LocalSettings.Settings.CameraDeviceID != null)
            {
                if (LocalSettings.Settings.CameraDeviceID.Equals(DeviceID()))
                {
                    var cameraInfo = new CameraInformation(CaptureDevice);
                    // This capability is used only to decide whether the else-if branch reapplies
                    // the default resolution.
                    var capability = cameraInfo.GetBestCapability((LocalSettings.Settings.CaptureWidescreen ? AspectRatios.Wide : AspectRatios.Standard), false);

                    if(ShouldCaptureStart && CaptureDevice.CurrentState != CameraStates.Ready)
                    {
                        StartCapture();
                    }
                    else if(capability != null)
                    {
                        SetDefaultVideoResolution();
                    }
                    return;
                }
                else if (CaptureDevice.CurrentState == CameraStates.Ready)
                {
                    StopCapture();
                }
            }

            // GetDevice prefers the saved ID and falls back to the first listed camera. It returns
            // null when there is none.
            CaptureDevice = GetDevice();

            // Set before SetDefaultVideoResolution, which does nothing unless the state is
            // Initialized.
            CurrentState = InitializationState.Initialized;
            if (CaptureDevice != null)
            {
                // force it to refresh the resolution
                CurrentWidthResolution  = 0;
                CurrentHeightResolution = 0;
                // The cached size is now 0×0, which never equals a real size, so
                // SetVideoResolutionProtected cannot skip this camera. The initializing
                // placeholder stays on screen until the Ready state attaches live frames.
                SetDefaultVideoResolution();
                ReceiveFrame(FrameData.FrameType.InitializingCamera);
            }
            else
            {
                ReceiveFrame(FrameData.FrameType.NoCameraFound);
            }
        }

        /// <summary>
        /// StartCapture calls Start only when this is true and VideoPrivacy is off.
        /// </summary>
        public bool AllowVideoCapture { get; set; }

        /// <summary>
        /// Queued, and acts only when Initialized. When no camera is found, the current one is
        /// stopped and dropped. When a camera is found but not Ready, it sets up again, first
        /// dropping the current camera if it differs. In both setup calls the privacy setting
        /// decides whether capture starts.
        /// </summary>
        public void TryRecoverCamera()
        {
            CaptureThreadInvoke(() =>
            {
                if (CurrentState == InitializationState.Initialized)
                {
                    var device = GetDevice();
                    if (device == null)
                    {
                        if (CaptureDevice != null)
                        {
                            StopCapture();
                            ReceiveFrame(FrameData.FrameType.NoCameraFound);
                            CaptureDevice = null;
                        }
                    }
                    else if (device.CurrentState != CameraStates.Ready)
                    {
                        if (CaptureDevice == null)
                        {
                            CaptureDeviceSetup(!LocalSettings.Settings.VideoPrivacy);
                        }
                        else if (CaptureDevice != device)
                        {
                            StopCapture();
                            CaptureDevice = null;
                            CaptureDeviceSetup(!LocalSettings.Settings.VideoPrivacy);
                        }
                        // Queues another CaptureDeviceSetup(true) behind this action. Because both
                        // run on the same dispatcher, it runs after this action has finished
                        // choosing the device.
                        SetupPreferedVideoCaptureDevice();
                    }
                }
            });
        }

        /// <summary>
        /// The state is checked on the caller's thread, before the work is queued.
        /// </summary>
        public void ResetVideoResolution()
        {
            if (CurrentState == InitializationState.Initialized)
            {
                CaptureThreadInvoke(SetDefaultVideoResolution);
            }
        }

        /// <summary>
        /// Does nothing unless Initialized. StartCapture still checks AllowVideoCapture and the
        /// privacy setting.
        /// </summary>
        public void StartVideoCapture()
        {
            if (CurrentState == InitializationState.Initialized)
            {
                CaptureThreadInvoke(StartCapture);
            }
        }

        /// <summary>
        /// No state check is needed here, because StopCapture already ignores a null or Available
        /// camera.
        /// </summary>
        public void StopVideoCapture()
        {
            CaptureThreadInvoke(StopCapture);
        }

        /// <summary>
        /// Checks only that a camera is assigned, not that it is Ready.
        /// </summary>
        public bool CanTakePicture()
        {
            return CaptureDevice != null;
        }

        /// <summary>
        /// Without a camera this is 640 × GetHeightFromWidth(640). Otherwise it is the camera's
        /// encode size.
        /// </summary>
        public VideoSize CaptureSize
        {
            get
            {
                return CaptureDevice == null 
                    ? new VideoSize
                    {
                        Width  = MinWidth,
                        Height = MinHeight
                    }  
                    : new VideoSize
                    {
                        Width  = CaptureDevice.EncodeWidth,
                        Height = CaptureDevice.EncodeHeight
                    };
            }
        }

        /// <summary>
        /// Returns the constant fallback format when there is no camera or no current attribute.
        /// </summary>
        public VideoFormat CaptureFormat
        {
            get
            {
                if (CaptureDevice != null && CaptureDevice.CurrentAttribute != null)
                {
                    return CaptureDevice.CurrentAttribute.VideoFormat;
                }
                return VideoFormat.CLSID_VideoEffect1of2;
            }
        }

        /// <summary>
        /// The last size passed to SetVideoResolutionProtected, stored before clamping. It lets a
        /// repeat request for the same size return immediately.
        /// </summary>
        private int CurrentWidthResolution  = 0;
        private int CurrentHeightResolution = 0;

        /// <summary>
        /// MinWidth and VGAWidth are both 640. MinHeight is derived from MinWidth by
        /// CameraInformation, so it follows that class's aspect rule.
        /// </summary>
        private const int MinWidth  = 640;
        private const int VGAWidth  = 640;
        private const int VGAHeight = 480;
        private int       MinHeight => CameraInformation.GetHeightFromWidth(MinWidth);

        /// <summary>
        /// Picks the best capability for the widescreen setting. Capture uses NativeWidth × Height
        /// and starts unless privacy is on. Encoding uses Width × Height, but only when not
        /// recording, so a running recording keeps its encode size. Without a capability it falls
        /// back to MinWidth × MinHeight.
        /// </summary>
        private void SetDefaultVideoResolution()
        {
            if (CurrentState == InitializationState.Initialized)
            {
                if (CaptureDevice != null)
                {
                    var cameraInfo      = new CameraInformation(CaptureDevice);
                    var wantWidescreen  = LocalSettings.Settings.CaptureWidescreen;
                    var aspectRatioType = wantWidescreen ? AspectRatios.Wide : AspectRatios.Standard;
                    var capability      = cameraInfo.GetBestCapability(aspectRatioType, false);
                    if (capability != null)
                    {
                        SetVideoResolutionProtected(capability.NativeWidth, capability.Height, !LocalSettings.Settings.VideoPrivacy);

                        if (!VideoLink.IsRecording())
                        {
                            SetEncodeResolution(capability.Width, capability.Height);
                        }
                    }
                    else
                    {
                        SetVideoResolutionProtected(MinWidth, MinHeight, !LocalSettings.Settings.VideoPrivacy);
                        if (!VideoLink.IsRecording())
                        {
                            SetEncodeResolution(MinWidth, MinHeight);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queued. It changes the capture attribute only when the current one is missing or smaller
        /// than 640×480 in either dimension, and then always sets the encode size to 640×480. For
        /// example, at 1280×720 capture stays unchanged; at 320×240 it switches and, by the default
        /// argument, starts capture.
        /// </summary>
        public void SetVGAResolution()
        {
            CaptureThreadInvoke(() =>
            {
                if (CaptureDevice != null)
                {
                    if (CaptureDevice.CurrentAttribute == null ||
                        CaptureDevice.CurrentAttribute.Width < VGAWidth ||
                        CaptureDevice.CurrentAttribute.Height < VGAHeight)
                    {
                        SetVideoResolutionProtected(VGAWidth, VGAHeight);
                    }

                    EncodeWidth = VGAWidth;
                    EncodeHeight = VGAHeight;
                    CaptureDevice.CaptureDimensions(CaptureDevice.CurrentAttribute, VGAWidth, VGAHeight);
                }
            });
        }

        /// <summary>
        /// Also the handler for VideoLink.CaptureSizeEvent. It stores the new encode size even when
        /// that size is zero, but it does not pass zero dimensions on to the camera.
        /// </summary>
        public void SetEncodeResolution(int inWidth, int inHeight)
        {
            CaptureThreadInvoke(() =>
            {
                EncodeWidth = inWidth;
                EncodeHeight = inHeight;

                // Likely to happen if we are trying to close while things are 
                // being initialized.
                if (inWidth == 0 || inHeight == 0)
                    return;
                
                if (CaptureDevice != null)
                {
                    CaptureDevice.CaptureDimensions(CaptureDevice.CurrentAttribute, inWidth, inHeight);
                }
            }, message: $"{nameof(SetEncodeResolution)}(inWidth:{inWidth}, inHeight:{inHeight})");
        }

        /// <summary>
        /// Runs on the capture thread and returns early for a repeat of the last request. The
        /// clamped size is used only for the Ready fast path and for ClosestMatch; the
        /// exact-attribute search uses the unclamped size. For example, a request for 320×240
        /// searches for exactly 320×240, and if none exists it falls back to the closest match for
        /// 640×MinHeight.
        /// </summary>
        private void SetVideoResolutionProtected(int inWidth, int inHeight, bool ShouldStartCapture = true)
        {
            if (CurrentWidthResolution == inWidth && CurrentHeightResolution == inHeight)
            {
                return;
            }
            // cameras should never be captured below our minimum resolution.. We use this resolution as a safe default for cameras which don't support a proper resolution set or don't support one at all.
            var captureWidth = (inWidth < MinWidth ? MinWidth : inWidth);
            var captureHeight = (inHeight < MinHeight ? MinHeight : inHeight);
            CurrentWidthResolution = inWidth;
            CurrentHeightResolution = inHeight;
            if (CaptureDevice != null)
            {
                if (CaptureDevice.CurrentState == CameraStates.Ready)
                {
                    // When the camera already runs at the clamped size, no restart is needed. The
                    // frame callback is cleared around CaptureDimensions and then restored, and
                    // while recording the encode size takes the place of the requested size.
                    if (CaptureDevice.CurrentAttribute.Width == captureWidth && CaptureDevice.CurrentAttribute.Height == captureHeight)
                    {
                        CaptureDevice.ReceiveFrame = null;

                        if (VideoLink.IsRecording())
                            CaptureDevice.CaptureDimensions(CaptureDevice.CurrentAttribute, EncodeWidth, EncodeHeight);
                        else
                            CaptureDevice.CaptureDimensions(CaptureDevice.CurrentAttribute, inWidth, inHeight);

                        CaptureDevice.ReceiveFrame = CaptureDeviceNewFrame;
                        return;
                    }

                    // we have to stop before we change resolutions
                    StopCapture();
                }

                // Ordering by video format so that the camera is always using the same video format when possible. Prevents a bug where it picks a different format when not consistent.
                var attribute = CaptureDevice.Attributes
                    .Where(CameraInformation.IsAttributeSupported)
                    .Where((x) => x.Width == CurrentWidthResolution && x.Height == CurrentHeightResolution)
                    .OrderByDescending((x) => x.FrameRate)
                    .ThenBy((x) => x.VideoFormat)
                    .FirstOrDefault();

                // An exact match picks the highest frame rate first, then the lowest VideoFormat
                // order. Otherwise ClosestMatch may return null, leaving CurrentAttribute null; in
                // that case dimensions are set only while recording.
                if (attribute != null)
                {
                    CaptureDevice.CurrentAttribute = attribute;
                    if (VideoLink.IsRecording())
                        CaptureDevice.CaptureDimensions(CaptureDevice.CurrentAttribute, EncodeWidth, EncodeHeight);
                    else
                        CaptureDevice.CaptureDimensions(CaptureDevice.CurrentAttribute, CurrentWidthResolution, CurrentHeightResolution);
                }
                else // the requested resolution cannot be found on this camera. We need apply the next best fit
                {
                    CaptureDevice.CurrentAttribute = ClosestMatch(captureWidth, captureHeight);
                    if (VideoLink.IsRecording())
                    {
                        CaptureDevice.CaptureDimensions(CaptureDevice.CurrentAttribute, EncodeWidth, EncodeHeight);
                    }
                    else if (CaptureDevice.CurrentAttribute != null)
                    {
                        CaptureDevice.CaptureDimensions(CaptureDevice.CurrentAttribute, inWidth, inHeight);
                    }
                }

                // StartCapture still refuses to start when AllowVideoCapture is false or privacy
                // is on.
                if (ShouldStartCapture)
                {
                    StartCapture();
                }
            }
        }

        /// <summary>
        /// The stop and the clearing of the device are queued, but the unsubscribe and the state
        /// reset happen at once on the caller's thread. The state is therefore already
        /// Uninitialized before the queued stop runs, and Initialize can succeed again.
        /// </summary>
        public void Shutdown()
        {
            CaptureThreadInvoke(() =>
            {
                StopCapture();
                CaptureDevice = null;
            });
            VideoLink.CaptureSizeEvent -= SetEncodeResolution;
            CurrentState = InitializationState.Uninitialized;
        }

        /// <summary>
        /// Runs on the capture thread and holds a lock on the camera object. Without a camera it
        /// shows NoCameraFound once Initialized, and InitializingCamera before that.
        /// </summary>
        private void StartCapture()
        {
            if (CaptureDevice != null)
            {
                lock (CaptureDevice)
                {
                    

                    // Cancelling before clearing the field makes the retry continuation see the
                    // cancellation and skip queueing a second StartCapture.
                    if (ResetCameraTask != null)
                    {
                        resetTaskCancelationToken.Cancel();
                        ResetCameraTask = null;
                    }
                    if (CaptureDevice.CurrentState != CameraStates.Ready)
                    {
                        if (AllowVideoCapture && !LocalSettings.Settings.VideoPrivacy)
                        {
                            CaptureDevice.Start();
                        }
                    }
                }
            }
            else
            {
                if (CurrentState == InitializationState.Initialized)
                {
                    ReceiveFrame(FrameData.FrameType.NoCameraFound);
                }
                else
                {
                    ReceiveFrame(FrameData.FrameType.InitializingCamera);
                }
            }
        }

        /// <summary>
        /// Handing the buffer to PictureFrame passes disposal to the handler. Without a handler,
        /// the buffer is disposed here.
        /// </summary>
        private void CaptureDevice_ReceiveSnapshot(CameraFrameBuffer cameraBuffer)
        {
            if (PictureFrame != null)
            {
                PictureFrame(cameraBuffer);
            }
            else
            {
                cameraBuffer.Dispose();
            }
        }

        /// <summary>
        /// Does nothing without a camera or when it is already Available. Otherwise it stops the
        /// camera and shows a black frame.
        /// </summary>
        private void StopCapture()
        {
            if (CaptureDevice != null && CaptureDevice.CurrentState != CameraStates.Available)
            {
                CaptureDevice.Stop();
                ReceiveFrame(FrameData.FrameType.Black);
            }
        }

        /// <summary>
        /// Candidates are the supported attributes, or, when there are none, the attributes
        /// supported with includeAllValues. The first tier is raw formats at least the requested
        /// size: highest frame rate, then smallest area. The second is MJPG at least that size. The
        /// last is any raw format: highest frame rate, then largest area, or null. For example, for
        /// 640×480 with raw 320×240@30 and 1280×720@30, the result is 1280×720.
        /// </summary>
        private CameraAttributes ClosestMatch(int inWidth, int inHeight)
        {
            Func<CameraAttributes, bool> frameIsGreaterThanOrEqualToInput = (x) => x.Width >= inWidth && x.Height >= inHeight;

            IEnumerable<CameraAttributes> matchedResults = null;

            var supportedFormats = CaptureDevice.Attributes.Where(CameraInformation.IsAttributeSupported);

            if(supportedFormats.Count() == 0)
            {
                supportedFormats = CaptureDevice.Attributes.Where((x) => CameraInformation.IsAttributeSupported(x, includeAllValues: true));
            }

            // Order by video format so that the camera is always using the same video format when possible. Prevents a bug where it picks a different format when not consistent.
            var orderedFormats = supportedFormats
                .Where((att) => CameraInformation.SupportedRawFormats.Contains(att.VideoFormat))
                .OrderBy((att) => att.VideoFormat);

            if (orderedFormats.Where((x) => frameIsGreaterThanOrEqualToInput(x)).Count() > 0)
            {
                matchedResults = orderedFormats.Where((x) => frameIsGreaterThanOrEqualToInput(x));
            }
            else
            {
                var formatsGreaterOrEqual = supportedFormats.Where((att) => att.VideoFormat == VideoFormat.MEDIASUBTYPE_MJPG && frameIsGreaterThanOrEqualToInput(att));
                if (formatsGreaterOrEqual.Count() > 0)
                {
                    matchedResults = formatsGreaterOrEqual;
                }
                else // grab for closest resolution
                {
                    return orderedFormats
                        .OrderByDescending((x) => x.FrameRate)
                        .ThenByDescending((x) => (x.Width * x.Height))
                        .ThenBy((x) => x.VideoFormat)
                        .FirstOrDefault();
                }
            }

            return matchedResults.OrderByDescending((x) => x.FrameRate)
                .ThenBy((x) => (x.Width * x.Height))
                .ThenBy((x) => x.VideoFormat)
                .FirstOrDefault();
        }

        /// <summary>
        /// Static and without locking. The first call creates the shared list; each later call
        /// refreshes it before returning its cameras.
        /// </summary>
        public static IEnumerable<Camera> GetDevices()
        {
            if (CaptureList == null)
            {
                CaptureList = new MFCameraCapture();
            }
            else
            {
                CaptureList.Refresh();
            }
            return CaptureList.Cameras;
        }

        /// <summary>
        /// Queued. The inner Start and Stop calls queue again, so the camera actually starts or
        /// stops only after VideoLink and AnnounceVideoPrivacy have been told. Starting also
        /// requires LocalSettings VideoPrivacy to be off already, because StartCapture reads the
        /// setting, not this argument.
        /// </summary>
        public void SetVideoPrivacy(bool privacyEnabled)
        {
            CaptureThreadInvoke(() =>
            {
                if (privacyEnabled)
                    StopVideoCapture();
                else
                    StartVideoCapture();
                // this will send the required messages
                VideoLink.SetVideoPrivacy(privacyEnabled);
                // this will annouce the change
                AnnounceVideoPrivacy?.Invoke(privacyEnabled);
            });
        }

        /// <summary>
        /// Prefers the camera whose ID matches the saved ID, and otherwise takes the first listed
        /// one. The fallback calls GetDevices a second time, which refreshes the list again. It
        /// sets OutputFormat on whichever camera it returns.
        /// </summary>
        private Camera GetDevice()
        {
            var device = GetDevices().FirstOrDefault((x) => x.DeviceID.Equals(LocalSettings.Settings.CameraDeviceID));
            if (device == null)
            {
                device = GetDevices().FirstOrDefault();
            }
            if (device != null)
            {
                device.OutputFormat = VideoFormat.CLSID_VideoInputDeviceCategory;
            }
            return device;
        }

        /// <summary>
        /// Returns an empty string when no camera is assigned.
        /// </summary>
        private string DeviceID()
        {
            return CaptureDevice != null ? CaptureDevice.DeviceID : string.Empty;
        }

        /// <summary>
        /// Sends a black frame whose shape follows the widescreen setting, tagged with frameType.
        /// </summary>
        private void ReceiveFrame(FrameData.FrameType frameType)
        {
            ReceiveFrame(GetBlackFrame(), frameType);
        }

        /// <summary>
        /// NewFrame is raised before ShowFrameType, so subscribers receive the pixels first and
        /// then the frame type.
        /// </summary>
        private void ReceiveFrame(FrameData data, FrameData.FrameType frameType)
        {
            ReceiveFrame(data.Frame, data.Width, data.Height, ConvertColorSpace(data.Format));
            ShowFrameType?.Invoke(frameType);
        }

        private FrameData GetBlackFrame()
        {
            // Choose a black camera frame based on aspect ratio setting
            return LocalSettings.Settings.CaptureWidescreen
                ? FrameData.BlackWide
                : FrameData.Black;
        }

        /// <summary>
        /// Only two formats map to a colour space; any other format throws. The second case is a
        /// plain equality test against YUYV.
        /// </summary>
        private ColorSpace ConvertColorSpace(VideoFormat format)
        {
            switch (format)
            {
                case VideoFormat.CLSID_VideoInputDeviceCategory:
                    return ColorSpace.RGBA;
                case var MJPGConversion when MJPGConversion == VideoFormat.MEDIASUBTYPE_YUYV:
                    return ColorSpace.YUV;
                default:
                    throw new Exception("Invalid Color Space");
            }
        }

        private void ReceiveFrame(IntPtr FrameData, int Width, int Height, ColorSpace colorSpace)
        {
            if (NewFrame != null)
            {
                NewFrame(FrameData, Width, Height, colorSpace);
            }
        }

        /// <summary>
        /// The encode size defaults to 640×480. FrameDelay counts the frames still to skip before
        /// frames are sent to VideoLink.
        /// </summary>
        private int EncodeWidth = VGAWidth;
        private int EncodeHeight = VGAHeight;
        private long FrameDelay = 30;

        /// <summary>
        /// Drops frames unless Initialized with privacy off. When not recording, FrameDelay is
        /// reset to the frame rate. While recording, that many frames are shown but not sent; for
        /// example, at FrameRate 30, frames 1 to 30 are skipped and sending starts with frame 31. A
        /// null buffer shows CameraInUse when the camera is Busy, and black otherwise.
        /// </summary>
        private void CaptureDeviceNewFrame(CameraFrameBuffer buffer)
        {
            if (CurrentState == InitializationState.Initialized && !LocalSettings.Settings.VideoPrivacy)
            {
                var frameData = new FrameData();
                if (buffer != null)
                {
                    frameData.Frame = buffer.GetBuffer();
                    frameData.Height = buffer.EncodeHeight;
                    frameData.Width = buffer.EncodeWidth;
                    frameData.Format = buffer.OutputFormat;

                    if (VideoLink.IsRecording())
                    {
                        if (FrameDelay <= 0)
                        {
                            VideoLink.SendFrame(frameData.Frame, frameData.Width, frameData.Height, ColorSpace.RGBA);
                        }
                        else
                        {
                            FrameDelay--;
                        }
                    }
                    else
                    {
                        FrameDelay = buffer.Attributes.FrameRate;
                    }

                    ReceiveFrame(frameData, FrameData.FrameType.Default);
                }
                else
                {
                    if (CaptureDevice.CurrentState == CameraStates.Busy)
                    {
                        ReceiveFrame(FrameData.FrameType.CameraInUse);
                    }
                    else
                    {
                        ReceiveFrame(FrameData.FrameType.Black);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when no camera is assigned, showing a placeholder. With a camera, frames
        /// arrive through the callback instead. It runs on the caller's thread, not the capture
        /// thread.
        /// </summary>
        public void RequestFrame()
        {
            if (CaptureDevice == null)
            {
                if (CurrentState == InitializationState.Initialized)
                {
                    ReceiveFrame(FrameData.FrameType.NoCameraFound);
                }
                else
                {
                    ReceiveFrame(FrameData.FrameType.InitializingCamera);
                }
            }
        }

        /// <summary>
        /// Queues the action asynchronously at normal priority and returns its operation. When the
        /// dispatcher is null it returns null and the action never runs.
        /// </summary>
        private DispatcherOperation CaptureThreadInvoke(Action action, [CallerMemberName] string message = "")
        {
            return CaptureDispatcher?.InvokeAsync(() =>
            {
                action();
            });
        }

        /// <summary>
        /// Shutdown's stop is queued at normal priority, so it runs before the ApplicationIdle
        /// shutdown ends the dispatcher loop. MJPGDecoder.Shutdown, however, runs immediately on
        /// the caller's thread, possibly before that queued stop.
        /// </summary>
        public void Dispose()
        {
            Shutdown();
            CaptureDispatcher.BeginInvokeShutdown(DispatcherPriority.ApplicationIdle);
            MJPGDecoder.Shutdown();
        }
    }
}
