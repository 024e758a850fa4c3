/*
 * Runs the device section of the settings screens. It lists cameras, microphones and speakers,
 * remembers which of each is chosen, and passes each choice to the audio or video capture manager
 * and the local settings store. Each camera is checked twice, once for standard and once for wide
 * aspect, which gives two parallel lists; the CaptureWidescreen flag decides which list is shown.
 * The device-change callback rebuilds every list, and each rebuild reselects the last chosen
 * device by ID, falling back to the first usable one. During a rebuild, audio selection bypasses
 * the setters, while cameras always go through SelectedCamera so its side effects run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melralix.Audio;
using Melralix.Devices;
using Melralix.Models;
using Melralix.UI.Threads;
using Melralix.UI.Video;
using Melralix.UI.ViewModels.Settings.Devices;
using Melralix.Video;
using Melralix.ViewModels.Common;

namespace Melralix.UI.ViewModels.Settings
{
    /// <summary>
    /// Handles logic and data manipulation for the Settings View's subset: Device Audio & Video
    /// </summary>
    public class DeviceSettingsPanelVM : BaseVM
    {
        /// <summary>
        /// Last chosen device IDs. They are first read from local settings, then updated by the
        /// selection setters, and each rebuild uses them to find the same device again.
        /// </summary>
        string videoCaptureDeviceID;
        string audioCaptureDeviceID;
        string audioPlaybackDeviceID;

        public DeviceSettingsPanelVM()
        {
            this.videoCaptureDeviceID = Melralix.Settings.LocalSettings.Settings.CameraDeviceID;
            this.audioCaptureDeviceID = Melralix.Settings.LocalSettings.Settings.MicrophoneDeviceID;
            this.audioPlaybackDeviceID = Melralix.Settings.LocalSettings.Settings.SpeakerDeviceID;
            // Created before UpdateDeviceList, because UpdateCameraList calls
            // RaiseCanExecuteChanged on this command.
            this.ToggleWideScreenCommand = new BasicCommand(ToggleWideScreen, CanToggleWideScreen);
            // Written to the field rather than the property, so construction neither saves
            // settings nor resets the video resolution, yet the first camera list already matches
            // the saved widescreen choice.
            _captureWidescreen = Melralix.Settings.LocalSettings.Settings.CaptureWidescreen;
            UpdateDeviceList();
            // Every device change reruns the full rebuild of cameras, microphones and speakers.
            DeviceChangeHandler.DeviceChangeCallback += UpdateDeviceList;
            UpdateSelectedCamera();
        }

        public ViewModelCollection<CameraInformationVM> Cameras
        {
            get => cameras;
            set => SetProperty(ref cameras, value);
        }

        public ViewModelCollection<Speaker> SoundEmitters
        {
            get => _soundEmitters;
            set => SetProperty(ref _soundEmitters, value);
        }

        public ViewModelCollection<Microphone> SoundRecorders
        {
            get => _soundRecorders;
            set => SetProperty(ref _soundRecorders, value);
        }

        public Microphone SelectedSoundRecorder
        {
            get => _selectedSoundRecorder;

            set
            {
                // Both audio setters pass the current recorder and emitter together to the audio
                // manager, so changing one also reapplies the other. A null value, as from an
                // empty list, skips the device switch and the save.
                SetProperty(ref this._selectedSoundRecorder, value);

                if (value != null)
                {
                    audioCaptureDeviceID = Melralix.Settings.LocalSettings.Settings.MicrophoneDeviceID = value.DeviceID;
                    AudioManager.SelectDevice(SelectedSoundRecorder, SelectedSoundEmitter);
                    Melralix.Settings.LocalSettings.SaveSettings();
                }
            }
        }

        public Speaker SelectedSoundEmitter
        {
            get => _selectedSoundEmitter;

            set
            {
                SetProperty(ref this._selectedSoundEmitter, value);

                if (value != null)
                {
                    audioPlaybackDeviceID = Melralix.Settings.LocalSettings.Settings.SpeakerDeviceID = value.DeviceID;
                    AudioManager.SelectDevice(SelectedSoundRecorder, SelectedSoundEmitter);
                    Melralix.Settings.LocalSettings.SaveSettings();
                }
            }
        }

        public CameraInformationVM SelectedCamera
        {
            get => _selectedCamera;

            set
            {
                SetProperty(ref this._selectedCamera, value);

                if (value != null)
                {
                    // The camera ID is written into local settings before saving, and then the
                    // capture manager sets up its preferred device. When that call returns a task
                    // holder, capture capabilities are announced after the task ends, whatever its
                    // outcome; otherwise they are announced at once.
                    videoCaptureDeviceID = value.Device.DeviceID;
                    Melralix.Settings.LocalSettings.Settings.CameraDeviceID = SelectedCamera.Device.DeviceID;
                    Melralix.Settings.LocalSettings.SaveSettings();

                    var taskDelegation = VideoCaptureManager.Instance.SetupPreferedVideoCaptureDevice();
                    if (taskDelegation != null)
                        taskDelegation.Task.ContinueWith((_) => VideoLink.CaptureCapabilitiesChanged());
                    else
                        VideoLink.CaptureCapabilitiesChanged();
                }
                // Runs even for a null camera, so the widescreen command is checked again after
                // any selection.
                ToggleWideScreenCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Indicates whether or not any of the cameras support Widescreen
        /// </summary>
        public bool IsWidescreenSupported
        {
            get => _isWidescreenSupported;
            set => SetProperty(ref _isWidescreenSupported, value);
        }

        /// <summary>
        /// Use Widescreen capture. Cameras that do not natively support Widescreen, 
        /// but have a higher resolution than 640x360, will scale their output
        /// to fit a 640x360 capture window.
        /// Cameras with resolution lower than 640x360 will not be usable in Widescreen.
        /// </summary>
        public bool CaptureWidescreen
        {
            get => _captureWidescreen;
            set
            {
                // Always saves, rebuilds the visible camera list and resets the video resolution,
                // even when the value did not change.
                SetProperty(ref _captureWidescreen, value);
                Melralix.Settings.LocalSettings.Settings.CaptureWidescreen = _captureWidescreen;
                Melralix.Settings.LocalSettings.SaveSettings();
                // UpdateCameraList may set this property back to false when no camera supports
                // wide capture. That nested call shows the standard list, and this call then goes
                // on to reset the resolution.
                UpdateCameraList();
                VideoCaptureManager.Instance.ResetVideoResolution();
            }
        }

        public BasicCommand ToggleWideScreenCommand { get; private set; }

        void ToggleWideScreen()
        {
            CaptureWidescreen = !CaptureWidescreen;
        }

        bool CanToggleWideScreen()
        {
            // Enabled only while at least one camera has a wide-aspect capability.
            return wideScreenCameras.Where(camera => camera.IsSupported).Count() > 0;
        }

        void UpdateDeviceList()
        {
            // Cameras are loaded before the list is chosen, so UpdateCameraList works on fresh
            // standard and wide lists.
            LoadCameras();
            UpdateCameraList();
            AudioManager.CaptureManager.Refresh();
            this.SoundRecorders = new ViewModelCollection<Microphone>(AudioManager.CaptureManager.Microphones);
            var captureDevice = this.SoundRecorders.FirstOrDefault(x => x.DeviceID == this.audioCaptureDeviceID);
            if (captureDevice == null)
            {
                captureDevice = this.SoundRecorders.FirstOrDefault();
            }
            // Sets the backing field and raises the change without running the property setter, so
            // a rebuild neither switches the audio device nor saves settings. The saved ID is
            // matched first; if that device is gone the first microphone is taken, or null when
            // there is none.
            SetProperty(ref _selectedSoundRecorder, captureDevice, nameof(SelectedSoundRecorder));


            AudioManager.PlaybackManager.Refresh();
            this.SoundEmitters = new ViewModelCollection<Speaker>(AudioManager.PlaybackManager.Speakers);

            var playbackDevice = this.SoundEmitters.FirstOrDefault(x => x.DeviceID == this.audioPlaybackDeviceID);
            if (playbackDevice == null)
            {
                playbackDevice = this.SoundEmitters.FirstOrDefault();
            }
            // Speakers follow the same rule: saved ID first, else the first speaker, else null.
            SetProperty(ref _selectedSoundEmitter, playbackDevice, nameof(SelectedSoundEmitter));
        }

        void LoadCameras()
        {
            standardCameras = new List<CameraInformationVM>();
            wideScreenCameras = new List<CameraInformationVM>();

            var camerasByAspect = new Dictionary<AspectRatios, List<CameraInformationVM>>()
            {
                {AspectRatios.Standard, standardCameras },
                {AspectRatios.Wide, wideScreenCameras }
            };

            foreach (var device in VideoCaptureManager.GetDevices())
            {
                var cameraInfo = new CameraInformation(device);

                // Each device yields two view models, one per aspect, added through the dictionary
                // to that aspect's list. A camera with no capability for an aspect is still added,
                // marked unsupported. For example, two cameras where only the first has a wide
                // mode give two supported standard entries and two wide entries, one of them
                // supported.
                foreach (var camAspect in new AspectRatios[] { AspectRatios.Standard, AspectRatios.Wide })
                {
                    var bestCap = cameraInfo.GetBestCapability(camAspect);
                    var cameraVM = new CameraInformationVM() { Name = cameraInfo.Name, Device = cameraInfo.Device };
                    if (bestCap == null)
                    {
                        cameraVM.IsSupported = false;
                    }
                    else
                    {
                        cameraVM.IsSupported = true;
                        cameraVM.Width = bestCap.Width;
                        cameraVM.Height = bestCap.Height;
                        cameraVM.FrameRate = bestCap.FrameRate;
                    }
                    camerasByAspect[camAspect].Add(cameraVM);
                }
            }
        }

        void UpdateCameraList()
        {
            // The widescreen flag picks which of the two lists is bound; the other list stays
            // loaded for a later toggle.
            if (CaptureWidescreen)
            {
                this.Cameras = new ViewModelCollection<CameraInformationVM>(this.wideScreenCameras);
            }
            else
            {
                this.Cameras = new ViewModelCollection<CameraInformationVM>(this.standardCameras);
            }

            this.IsWidescreenSupported = wideScreenCameras.Where(x => x.IsSupported).Count() > 0;
            // Widescreen is switched off when no camera supports it. Through the setter, this
            // saves the choice and reruns this method.
            if (!IsWidescreenSupported && CaptureWidescreen)
            {
                CaptureWidescreen = false;
            }

            UpdateSelectedCamera();
            ToggleWideScreenCommand.RaiseCanExecuteChanged();
        }

        void UpdateSelectedCamera()
        {
            // Fallback order: a supported camera with the last chosen ID, then the first supported
            // camera, then the first entry even if unsupported, then null for an empty list.
            var selectedCamera = this.Cameras.FirstOrDefault(x => x.IsSupported && (x.Device.DeviceID.Equals(this.videoCaptureDeviceID)));
            if (selectedCamera == null)
            {
                selectedCamera = this.Cameras.FirstOrDefault(x => x.IsSupported);
            }
            if (selectedCamera == null)
            {
                selectedCamera = this.Cameras.FirstOrDefault();
            }

            // Set through the property so the setter saves the ID and sets up the capture device.
            // For example, after switching to the wide list, the same camera stays selected if it
            // supports wide capture.
            SelectedCamera = selectedCamera;
        }

        List<CameraInformationVM> wideScreenCameras = new List<CameraInformationVM>();
        List<CameraInformationVM> standardCameras = new List<CameraInformationVM>();

        ViewModelCollection<CameraInformationVM> cameras = new ViewModelCollection<CameraInformationVM>();
        ViewModelCollection<Speaker> _soundEmitters = new ViewModelCollection<Speaker>();
        ViewModelCollection<Microphone> _soundRecorders = new ViewModelCollection<Microphone>();
        Microphone _selectedSoundRecorder;
        Speaker _selectedSoundEmitter;
        CameraInformationVM _selectedCamera;
        bool _isWidescreenSupported;
        bool _captureWidescreen;
    }
}
